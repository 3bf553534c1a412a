/*
 * Date and optional time filters for the balance report, copied unchanged into every child list
 * request.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.IncomeExpenseBalance;

/// <summary>
/// Request for Income Expense Balance report.
/// </summary>
public class IncomeExpenseBalanceRequest : IRequest<Response<IncomeExpenseBalanceResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
