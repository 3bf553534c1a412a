/*
 * Holds a date range as strings, empty by default, plus optional times. The handler passes the
 * dates to SQL as given and normalizes the times.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.UnprintedCancellations;

public class UnprintedCancellationsRequest : IRequest<Response<UnprintedCancellationsResponse>>
{
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
}
