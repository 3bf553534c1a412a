/*
 * Request for the cancelled-tables report, sent through MediatR; it carries the date range and
 * optional clock times as strings.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.CancelledTables;

public class CancelledTablesRequest : IRequest<Response<CancelledTablesResponse>>
{
    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    /// <summary>Günlük saat filtresi. Örn: 08:00 (geçerli olmalı, örn: 08:00 veya 08:00:00).</summary>
    public string? StartTime { get; set; }
    /// <summary>Günlük saat filtresi. Örn: 23:59 (geçerli olmalı, örn: 23:59 veya 23:59:59).</summary>
    public string? EndTime { get; set; }
}
