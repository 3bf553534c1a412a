/*
 * Requests the closed-tables list. All four values arrive as text; the handler parses dates
 * against fixed formats and times with TimeSpan, and returns a failure on bad input.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.ClosedTables;

public class ClosedTablesRequest : IRequest<Response<ClosedTablesResponse>>
{
    /// <summary>Başlangıç tarihi</summary>
    public string StartDate { get; set; } = string.Empty;
    /// <summary>Bitiş tarihi</summary>
    public string EndDate { get; set; } = string.Empty;
    /// <summary>Başlangıç saati (opsiyonel, örn: 08:00)</summary>
    public string? StartTime { get; set; }
    /// <summary>Bitiş saati (opsiyonel, örn: 23:59)</summary>
    public string? EndTime { get; set; }
}
