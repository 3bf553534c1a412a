/*
 * Input for the sales-by-hall report, with the same four string fields as the menu-group request.
 * The handler parses the dates against fixed formats and joins them with the optional times.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByHall;

/// <summary>
/// Answered by SalesByHallRequestHandler through MediatR.
/// </summary>
public class SalesByHallRequest : IRequest<Response<SalesByHallResponse>>
{
    /// <summary>
    /// Start date (e.g. 10.01.2025 or 2025-01-10)
    /// </summary>
    public string StartDate { get; set; } = string.Empty;

    /// <summary>
    /// End date (e.g. 10.01.2025 or 2025-01-10)
    /// </summary>
    public string EndDate { get; set; } = string.Empty;

    /// <summary>
    /// Start time (e.g. 08:00). FaturaSaati filter. Optional, defaults to 00:00:00
    /// </summary>
    public string? StartTime { get; set; }

    /// <summary>
    /// End time (e.g. 23:59). FaturaSaati filter. Optional, defaults to 23:59:59
    /// </summary>
    public string? EndTime { get; set; }
}
