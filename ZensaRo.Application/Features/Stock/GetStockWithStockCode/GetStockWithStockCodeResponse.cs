/*
 * Holds the single StockDto, with its documents attached, returned for a stock-code lookup.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetStockWithStockCode;

public class GetStockWithStockCodeResponse
{
    public StockDto Data { get; set; }
}
