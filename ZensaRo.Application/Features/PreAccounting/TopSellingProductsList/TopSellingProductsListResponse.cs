/*
 * One page of best-selling stocks, ranked by outgoing quantity, with the paging figures.
 */
using ZensaRo.Application.Features.PreAccounting.StockBalanceList;

namespace ZensaRo.Application.Features.PreAccounting.TopSellingProductsList;

public class TopSellingProductsListResponse
{
    public List<StockBalanceListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
