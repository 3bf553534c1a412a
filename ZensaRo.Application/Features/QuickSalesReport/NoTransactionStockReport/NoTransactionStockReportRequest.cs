/*
 * MediatR request for the no-transaction stock report, with required date strings and optional
 * time strings in the same shape as the commission request.
 */
using ZensaRo.Application.Models;
using MediatR;

using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.QuickSalesReport.NoTransactionStockReport;

public class NoTransactionStockReportRequest : IRequest<Response<NoTransactionStockReportResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
