/*
 * Request for the stock price change report. It carries the date range as text with optional
 * times, and the dates default to empty strings.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.QuickSalesReport.StockPriceChanges;

public class StockPriceChangesRequest : IRequest<Response<StockPriceChangesResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string EndDate { get; set; } = string.Empty;
    public string? EndTime { get; set; }
}
