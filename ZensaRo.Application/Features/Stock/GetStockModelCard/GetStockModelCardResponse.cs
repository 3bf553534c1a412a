/*
 * Holds the mapped stock rows returned for one model card.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockModelCard
{
    public class GetStockModelCardResponse
    {
        public List<StockDto> Data { get; set; }
    }
}
