/*
 * Result of a stock movement save: the new movement id and a completion flag.
 */
namespace ZensaRo.Application.Features.Stock.StockTransactionSave
{
    public class StockTransactionSaveResponse
    {
        public int StockTransactionId { get; set; }
        public bool Completed { get; set; } = true;
    }
}
