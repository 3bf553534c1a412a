/*
 * Passes HTTP 400 Bad Request and whatever free-form message the caller gives to BaseException.
 */
using ZensaRo.Domain.Exceptions;

using System.Net;

namespace ZensaRo.Application.Exceptions;

public class GlobalException : BaseException
{
    public GlobalException(string message) : base((int)HttpStatusCode.BadRequest, message) // Yeni yaratılan exeptionlar için kullanılıyor.
    {
    }
}
