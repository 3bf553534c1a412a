/*
 * Input for the sales-by-menu-group report. Dates and optional times arrive as raw strings, and
 * the handler parses and combines them.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByMenuGroup;

/// <summary>
/// Sent through MediatR and answered with a Response wrapper, so bad dates or times come back as a
/// failed result.
/// </summary>
public class SalesByMenuGroupRequest : IRequest<Response<SalesByMenuGroupResponse>>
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
