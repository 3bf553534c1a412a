/*
 * Returns one page of mapped stock rows with paging totals. TotalCount and TotalPages come from
 * the handler's separate parameterless row count.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.StockListProcess
{
    public class GetStockListResponse
    {
        public List<StockListDto> Data { get; set; }
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }

    }
}
