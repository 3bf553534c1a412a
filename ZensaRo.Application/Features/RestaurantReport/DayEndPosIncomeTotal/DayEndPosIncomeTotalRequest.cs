/*
 * Carries the raw date strings and optional time-of-day strings for a POS income total, sent
 * through MediatR and answered with a wrapped total.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndPosIncomeTotal;

public class DayEndPosIncomeTotalRequest : IRequest<Response<DayEndPosIncomeTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
