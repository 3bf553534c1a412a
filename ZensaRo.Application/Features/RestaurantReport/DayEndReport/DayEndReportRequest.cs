/*
 * Request for the day-end report, with the same date and time fields as the discount reports plus
 * three switches.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndReport;

public class DayEndReportRequest : IRequest<Response<DayEndReportResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    /// <summary>
    /// Detail rows and cash and bank balances are on by default; ExcludeCashReceipts defaults to
    /// false.
    /// </summary>
    public bool IncludeDetailRows { get; set; } = true;
    public bool IncludeCashAndBankBalances { get; set; } = true;
    public bool ExcludeCashReceipts { get; set; }

}
