/*
 * Exception carrying HTTP 400 Bad Request and the caller's message into BaseException.
 */
using System.Net;

using ZensaRo.Domain.Exceptions;

namespace ZensaRo.Application.Exceptions;

public class FailedToCreateStockCodeException : BaseException
{
    public FailedToCreateStockCodeException(string message) : base((int)HttpStatusCode.BadRequest, message)
    {
    }
}
