/*
 * One page of the stock movement report with the totals of the whole result.
 */
using ZensaRo.Application.Models.Stock.Entity;

namespace ZensaRo.Domain.Entities.Stock;

public class GetStockTransactionListResponse
{
    public List<vw_StokHareketListesi> vw_StokHareketListesi { get; set; }
    public int TotalCount { get; set; }
    public int TotalPages { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
