/*
 * Handler output in which only one list can hold rows and the other is empty. Paging numbers come
 * from the repository for StockDto and are 0 for price-change results.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.StockLabelsPrinting
{
    public class StockLabelsPrintingResponse
    {
        public List<StockDto> StockDto { get; set; }
        public List<StocksWithChangingPriceDto> StocksWithChangingPrice { get; set; }
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
