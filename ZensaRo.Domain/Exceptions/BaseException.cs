/*
 * Base of the project's own exceptions: carries the HTTP status code that the API's exception
 * handler answers with, beside the message it puts into the reply.
 */
namespace ZensaRo.Domain.Exceptions;

public abstract class BaseException : Exception
{
    public int StatusCode { get; }

    protected BaseException(int statusCode, string message) : base(message)
    {
        StatusCode = statusCode;
    }
}
