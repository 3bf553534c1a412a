using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.ManagerScreenSummary;

/// <summary>
/// Request for manager screen summary report (p_ToplamTutarlar, p_TahsilatToplamlariDetay, sales by day).
/// </summary>
public class ManagerScreenSummaryRequest : IRequest<Response<ManagerScreenSummaryResponse>>
{
    /// <summary>
    /// Start date. Accepts dd.MM.yyyy, d.M.yyyy, dd.MM.yy, yyyy-MM-dd (e.g. 01.01.2026).
    /// </summary>
    public string StartDate { get; set; } = string.Empty;

    /// <summary>
    /// End date. Accepts dd.MM.yyyy, d.M.yyyy, dd.MM.yy, yyyy-MM-dd (e.g. 01.01.2026).
    /// </summary>
    public string EndDate { get; set; } = string.Empty;

    /// <summary>
    /// Start time. Accepts hh:mm:ss or hh:mm (e.g. 08:00). Optional: when provided with EndTime, date range uses Date+StartTime to Date+EndTime.
    /// </summary>
    public string? StartTime { get; set; }

    /// <summary>
    /// End time. Accepts hh:mm:ss or hh:mm (e.g. 18:00). Optional: when provided with StartTime, date range uses Date+StartTime to Date+EndTime.
    /// </summary>
    public string? EndTime { get; set; }
}
