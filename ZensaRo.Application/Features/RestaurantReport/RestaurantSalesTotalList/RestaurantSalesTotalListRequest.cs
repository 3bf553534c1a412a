/*
 * Request for the restaurant sales total list, carrying the same date strings and optional time
 * strings as the hall and menu-group reports.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.RestaurantSalesTotalList;

/// <summary>
/// Sent through MediatR and answered with a Response wrapping RestaurantSalesTotalListResponse.
/// Dates default to empty strings, so an omitted date reaches validation as empty.
/// </summary>
public class RestaurantSalesTotalListRequest : IRequest<Response<RestaurantSalesTotalListResponse>>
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
