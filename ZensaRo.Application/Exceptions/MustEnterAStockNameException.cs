/*
 * Exception carrying HTTP 400 Bad Request and the caller's message into BaseException.
 */
using System.Net;

using ZensaRo.Domain.Exceptions;

namespace ZensaRo.Application.Exceptions;

public class MustEnterAStockNameException : BaseException
{
    public MustEnterAStockNameException(string message) : base((int)HttpStatusCode.BadRequest, message)
    {
    }
}
