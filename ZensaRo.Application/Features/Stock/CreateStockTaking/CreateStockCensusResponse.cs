/*
 * Returns the integer id yielded by the stock-count save procedure.
 */
namespace ZensaRo.Application.Features.Stock.CreateStockTaking;

public class CreateStockCensusResponse
{
    public int StockTakingId { get; set; }
}
