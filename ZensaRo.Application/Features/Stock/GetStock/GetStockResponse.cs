/*
 * Wraps the page of vw_StockListDto rows with its paging fields. PageNumber and PageSize echo the
 * values the handler used to slice.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStock
{
    public class GetStockResponse
    {
        public List<vw_StockListDto> Data { get; set; }
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
