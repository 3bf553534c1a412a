/*
 * Exception that passes HTTP 400 Bad Request and the caller's message on to BaseException.
 */
using System.Net;

using ZensaRo.Domain.Exceptions;

namespace ZensaRo.Application.Exceptions;

public class TheFirstCurrentTransactionCouldNotBeRecordedException : BaseException
{
    public TheFirstCurrentTransactionCouldNotBeRecordedException(string message) : base((int)HttpStatusCode.BadRequest, message)
    {
    }
}
