/*
 * Carries HTTP 401 Unauthorized with a fixed message and takes no arguments.
 */
using System.Net;

using ZensaRo.Domain.Exceptions;

namespace ZensaRo.Application.Exceptions;

public class AuthenticationException : BaseException
{
    public AuthenticationException() : base((int)HttpStatusCode.Unauthorized, "Authentication failed")
    {
    }
}
