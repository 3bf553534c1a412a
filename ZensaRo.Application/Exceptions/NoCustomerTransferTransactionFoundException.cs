/*
 * Exception that passes HTTP 400 Bad Request and the caller's message to BaseException.
 */
using System.Net;

using ZensaRo.Domain.Exceptions;

namespace ZensaRo.Application.Exceptions;

public class NoCustomerTransferTransactionFoundException : BaseException
{
    public NoCustomerTransferTransactionFoundException(string message) : base((int)HttpStatusCode.BadRequest, message)
    {
    }
}
