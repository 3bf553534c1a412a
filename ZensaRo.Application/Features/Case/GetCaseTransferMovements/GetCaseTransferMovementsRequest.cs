/*
 * Query input for one day's cash-desk transfers: Date must be 'yyyyMMdd' or 'yyyyMMdd
 * HH:mm:ss.fff', and the handler discards the time part.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Case.GetCaseTransferMovements;

public class GetCaseTransferMovementsRequest : IRequest<Response<GetCaseTransferMovementsResponse>>
{
    /// <summary>
    /// Tarih alanına göre filtre verir. 'yyyyMMdd HH:mm:ss.fff' formatında gönderilmelidir.
    /// </summary>
    [SwaggerSchema("Tarih alanına göre filtre verir. 'yyyyMMdd HH:mm:ss.fff' formatında gönderilmelidir.", Nullable = true)]
    public string? Date { get; set; }
}
