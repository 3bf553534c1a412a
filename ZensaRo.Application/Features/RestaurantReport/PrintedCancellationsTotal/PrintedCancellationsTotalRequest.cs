/*
 * Carries the date and optional time strings for a printed cancellations total request. Dates
 * default to empty strings and times to null.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.PrintedCancellationsTotal;

public class PrintedCancellationsTotalRequest : IRequest<Response<PrintedCancellationsTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
