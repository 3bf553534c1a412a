/*
 * Carries the UncountedStocksListDto rows for one page, together with the paging totals the
 * handler copies from the repository's count list.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetUncountedStocks;

public class GetUncountedStocksResponse
{
    public List<UncountedStocksListDto> Data { get; set; }
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
