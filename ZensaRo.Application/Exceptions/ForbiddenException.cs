/*
 * Carries HTTP 403 Forbidden with a fixed Turkish message and takes no arguments.
 */
using System.Net;

using ZensaRo.Domain.Exceptions;

namespace ZensaRo.Application.Exceptions;

public class ForbiddenException : BaseException
{
    public ForbiddenException() : base((int)HttpStatusCode.Forbidden, "Yetki kısıtlı, işlem yapamazsınız.")
    {
    }
}
