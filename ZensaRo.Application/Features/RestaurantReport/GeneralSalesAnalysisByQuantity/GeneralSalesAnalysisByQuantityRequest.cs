/*
 * Carries a date range as text for the quantity analysis. Both dates default to empty strings, and
 * the two times are optional and may be null.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByQuantity;

/// <summary>
/// General Sales Analysis by Quantity (Adet)
/// </summary>
public class GeneralSalesAnalysisByQuantityRequest : IRequest<Response<GeneralSalesAnalysisByQuantityResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string EndDate { get; set; } = string.Empty;
    public string? EndTime { get; set; }
}
