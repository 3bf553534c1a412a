/*
 * Carries the totals report's date range. Dates arrive as raw text that defaults to empty, so an
 * omitted date fails the validator's NotEmpty rule, while both times stay optional.
 */
using ZensaRo.Application.Models;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItemsTotal;

public class ComplimentaryItemsTotalRequest : IRequest<Response<ComplimentaryItemsTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}
