/*
 * Carries a sales chart window as text, like the discount request: the start and end dates default
 * to empty strings, and the optional times may be null.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.DailySalesChart;

/// <summary>
/// Günlük Satış Grafiği – belirtilen tarih ve saat aralığı için satış grafiği.
/// </summary>
public class DailySalesChartRequest : IRequest<Response<DailySalesChartResponse>>
{
    public string StartDate { get; set; } = string.Empty;

    public string EndDate { get; set; } = string.Empty;

    public string? StartTime { get; set; }

    public string? EndTime { get; set; }
}
