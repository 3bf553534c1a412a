/*
 * Declares a MediatR request with paging numbers, optional search text and optional date and time
 * strings, answered with a TopSellingProductsListResponse.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.PreAccounting.TopSellingProductsList;

public class TopSellingProductsListRequest : IRequest<Models.Response<TopSellingProductsListResponse>>
{
    public int Page { get; set; }
    public int PageSize { get; set; }
    public string? Search { get; set; }
    public string? StartDate { get; set; }
    public string? EndDate { get; set; }
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
