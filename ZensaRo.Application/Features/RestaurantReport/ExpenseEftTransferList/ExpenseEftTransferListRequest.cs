/*
 * MediatR request for the expense transfer list, carrying required start and end date text and
 * optional start and end time text.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.ExpenseEftTransferList;

public class ExpenseEftTransferListRequest : IRequest<Response<ExpenseEftTransferListResponse>>
{
  public string StartDate { get; set; } = string.Empty;
  public string EndDate { get; set; } = string.Empty;
  public string? StartTime { get; set; }
  public string? EndTime { get; set; }
}
