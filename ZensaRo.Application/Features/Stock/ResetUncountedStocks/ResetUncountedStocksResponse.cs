/*
 * Carries the reset outcome as a text description set by the handler.
 */
namespace ZensaRo.Application.Features.Stock.ResetUncountedStocks
{
    public class ResetUncountedStocksResponse
    {
        public string ProcessDescription { get; set; }
    }
}
