using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.Cancellations;

/// <summary>
/// Request for Cancellations (İptaller) quick sales report. Filters by date/time.
/// </summary>
public class CancellationsRequest : IRequest<Response<CancellationsResponse>>
{
    /// <summary>
    /// Gets or sets the start date. E.g. 01.01.2026 (dd.MM.yyyy).
    /// </summary>
    public string StartDate { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the end date. E.g. 01.01.2026 (dd.MM.yyyy).
    /// </summary>
    public string EndDate { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the start time. Optional.
    /// </summary>
    public string? StartTime { get; set; }

    /// <summary>
    /// Gets or sets the end time. Optional.
    /// </summary>
    public string? EndTime { get; set; }
}
