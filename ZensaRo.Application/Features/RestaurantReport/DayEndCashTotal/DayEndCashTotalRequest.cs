/*
 * Carries the date strings and optional times for the day-end cash total, which its handler parses
 * exactly like the general-total request.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndCashTotal;

public class DayEndCashTotalRequest : IRequest<Response<DayEndCashTotalResponse>>
{
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
}
