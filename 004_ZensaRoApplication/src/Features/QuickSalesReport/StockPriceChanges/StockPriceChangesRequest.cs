/*
 * Request for the stock price change report. It carries the date range as text with optional
 * times, and the dates default to empty strings.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.StockPriceChanges;

public class StockPriceChangesRequest : IRequest<Response<StockPriceChangesResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string EndDate { get; set; } = string.Empty;
    public string? EndTime { get; set; }
}
