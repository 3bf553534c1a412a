/*
 * Holds the expense report's range as raw text: both dates default to empty strings, and the two
 * time fields are optional and may be null.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.CashExpenseList;

public class CashExpenseListRequest : IRequest<Response<CashExpenseListResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
