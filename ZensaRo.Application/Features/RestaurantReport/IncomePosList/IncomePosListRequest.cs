using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.IncomePosList;

/// <summary>
/// Request for POS income list report.
/// </summary>
public class IncomePosListRequest : IRequest<Response<IncomePosListResponse>>
{
    /// <summary>Start date.</summary>
    public string StartDate { get; set; } = string.Empty;
    /// <summary>End date.</summary>
    public string EndDate { get; set; } = string.Empty;
    /// <summary>Optional start time.</summary>
    public string? StartTime { get; set; }
    /// <summary>Optional end time.</summary>
    public string? EndTime { get; set; }
}
