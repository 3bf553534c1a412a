/*
 * Payload wrapping the price DTOs built by the handler.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockPrices;

public class GetStockPricesResponse
{
    public List<StockPriceDto> Data { get; set; }
}
