/*
 * Carries the integer stock identifier back to the caller as a response.
 */
namespace ZensaRo.Application.Features.Stock.CreateStock;

public class CreateStockResponse
{
    public int StockId { get; set; }
}
