/*
 * Passes HTTP 403 Forbidden, not 400, and the caller's message to BaseException.
 */
using System.Net;

using ZensaRo.Domain.Exceptions;

namespace ZensaRo.Application.Exceptions;

public class LicenseNotValidException : BaseException
{
    public LicenseNotValidException(string message) : base((int)HttpStatusCode.Forbidden, message)
    {
    }
}
