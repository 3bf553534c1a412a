/*
 * Carries the date and optional time strings for the printed cancellations report. Both dates
 * default to empty strings, which the validator rejects and which the handler would fail to parse.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.PrintedCancellations;

/// <summary>
/// Yazılı adisyon iptalleri raporu
/// </summary>
public class PrintedCancellationsRequest : IRequest<Response<PrintedCancellationsResponse>>
{
    public string StartDate { get; set; } = string.Empty; // dd.MM.yyyy or yyyy-MM-dd
    public string EndDate { get; set; } = string.Empty; // dd.MM.yyyy or yyyy-MM-dd
    public string? StartTime { get; set; } // HH:mm or HH:mm:ss
    public string? EndTime { get; set; } // HH:mm or HH:mm:ss
}
