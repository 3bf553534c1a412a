/*
 * Query for the sales report: dates are required strings and times are optional, and the handler
 * parses both later.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByAmount;

public class GeneralSalesAnalysisByAmountRequest : IRequest<Response<GeneralSalesAnalysisByAmountResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
