/*
 * Filter for a turnover summary: date strings that start empty and optional start and end times,
 * the same shape as the unprinted cancellations request.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.TurnoverSummary;

public class TurnoverSummaryRequest : IRequest<Response<TurnoverSummaryResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
