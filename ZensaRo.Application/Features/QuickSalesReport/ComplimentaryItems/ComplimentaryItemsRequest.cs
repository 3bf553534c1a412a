/*
 * MediatR request that carries the date range and optional times as unparsed strings. Both dates
 * default to empty rather than null.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.QuickSalesReport.ComplimentaryItems;

public class ComplimentaryItemsRequest : IRequest<Response<ComplimentaryItemsResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
