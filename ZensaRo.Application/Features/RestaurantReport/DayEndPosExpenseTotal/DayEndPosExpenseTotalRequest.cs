/*
 * Carries raw date strings and optional times for the outgoing-movement report, sent through
 * MediatR and answered with a total and a row list.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndPosExpenseTotal;

public class DayEndPosExpenseTotalRequest : IRequest<Response<DayEndPosExpenseTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
