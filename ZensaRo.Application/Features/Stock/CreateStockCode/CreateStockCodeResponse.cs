/*
 * Carries the stock code string produced by the procedure to the caller.
 */
namespace ZensaRo.Application.Features.Stock.CreateStockCode;

public class CreateStockCodeResponse
{
    public string? StockCode { get; set; }

}
