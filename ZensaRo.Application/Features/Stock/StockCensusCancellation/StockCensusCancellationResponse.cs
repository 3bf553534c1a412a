/*
 * IsSuccess defaults to false and Description to an empty string until the handler sets both.
 */
namespace ZensaRo.Application.Features.Stock.StockCensusCancellation
{
    public class StockCensusCancellationResponse
    {
        public bool? IsSuccess { get; set; } = false;
        public string Description { get; set; } = "";
    }
}
