/*
 * MediatR request for the expenses total: the dates are required text and the times are optional
 * text, and the handler parses all of them later.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.ExpensesTotal;

public class ExpensesTotalRequest : IRequest<Response<ExpensesTotalResponse>>
{
  public string StartDate { get; set; } = string.Empty;
  public string EndDate { get; set; } = string.Empty;
  public string? StartTime { get; set; }
  public string? EndTime { get; set; }
}
