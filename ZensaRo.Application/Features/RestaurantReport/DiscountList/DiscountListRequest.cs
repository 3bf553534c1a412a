/*
 * Request for the discounted sales invoice list. The dates are required strings that the handler
 * parses, and the optional times narrow the range by time of day.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DiscountList;

public class DiscountListRequest : IRequest<Response<DiscountListResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    /// <summary>Optional; if set, combined with StartDate to build the datetime filter. Example: "08:00"</summary>
    public string? StartTime { get; set; }
    /// <summary>Optional; if set, combined with EndDate. Example: "05:00"</summary>
    public string? EndTime { get; set; }
}
