/*
 * One page of stock cards for label printing with the totals of the whole result.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class GetStockLabelsPrintingListResponse
{
    public List<Stoklar> Stoklar { get; set; }
    public int TotalCount { get; set; }
    public int TotalPages { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
