/*
 * Report result: one page of mapped movement rows plus the paging totals, which the handler copies
 * from the repository's result.
 */
using ZensaRo.Application.Features.Stock.StockTransactionReport;
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.StockTransactionReport
{
    public class StockTransactionReportResponse
    {
        public List<vw_StockTransactionList> vw_StokHareketListesi { get; set; }
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
