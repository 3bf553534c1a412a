/*
 * Query input naming one cash movement by id, passed unchanged, null included, as the
 * KasaHareketleriID procedure parameter.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Case.CaseTransaction;

public class
    GetCaseTransactionRequest : IRequest<Response<GetCaseTransactionResponse>>
{
    /// <summary>
    /// KasaHareketleriID durumuna göre filtre verir.
    /// </summary>
    [SwaggerSchema("KasaHareketleriID durumuna göre filtre verir.", Nullable = true)]
    public int? CashMovementID { get; set; }
}
