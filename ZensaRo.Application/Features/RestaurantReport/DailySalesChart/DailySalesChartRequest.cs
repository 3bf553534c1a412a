/*
 * Describes a daily sales chart query with the same date and optional time fields as the day-end
 * requests, answered with a DailySalesChartResponse.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DailySalesChart;

public class DailySalesChartRequest : IRequest<Response<DailySalesChartResponse>>
{
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
}
