/*
 * Kasa hareket raporu request: text dates, optional semicolon-separated register names, search
 * text and optional paging; without both paging values the whole report is returned.
 */
namespace ZensaRo.Application.Features.PreAccounting.CaseTransactionReport;

public class CaseTransactionReportRequest : IRequest<Response<CaseTransactionReportResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? CaseNames { get; set; }
    public string? Search { get; set; }
    public int? PageNumber { get; set; }
    public int? PageSize { get; set; }
}
