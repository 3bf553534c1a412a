/*
 * Carries only paging values for the service card list. The handler falls back to page 1 and size
 * 10 when either is null, and applies them after loading every card.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetServiceCardList;

/// <summary>
/// Hizmet kartı listesi isteği
/// </summary>
public class GetServiceCardListRequest : IRequest<Response<GetServiceCardListResponse>>
{
    // Pagination
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;

    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}
