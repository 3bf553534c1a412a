/*
 * Exception that passes HTTP 400 Bad Request and the caller's message on to BaseException
 * unchanged.
 */
using System.Net;

using Microsoft.Extensions.Primitives;

using ZensaRo.Domain.Exceptions;

namespace ZensaRo.Application.Exceptions;

public class ParameterDoesNotExistsException : BaseException
{
    public ParameterDoesNotExistsException(string message) : base((int)HttpStatusCode.BadRequest, message)
    {
    }
}
