/*
 * Holds the cancellation result. IsSuccess stays false until the handler sets it.
 */
namespace ZensaRo.Application.Features.Stock.ProcessedStockCensusCancellation
{
    public class ProcessedStockCensusCancellationResponse
    {
        public bool? IsSuccess { get; set; } = false;
    }
}
