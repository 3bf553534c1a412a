/*
 * Carries the closed-tables report range as raw strings: two required dates and two optional
 * times. The Swagger attributes only document them with sample formats.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.RestaurantReport.ClosedTables;

public class ClosedTablesRequest : IRequest<Response<ClosedTablesResponse>>
{
    [SwaggerSchema("Başlangıç tarihi. Örn: 10.01.2025, 2025-01-10", Nullable = false)]
    public string StartDate { get; set; } = string.Empty;

    [SwaggerSchema("Bitiş tarihi. Örn: 10.01.2025, 2025-01-10", Nullable = false)]
    public string EndDate { get; set; } = string.Empty;

    /// <summary>
    /// Null or whitespace means no time bound; any other value must pass the trimmed
    /// TimeSpan.TryParse check in ClosedTablesRequestValidator.
    /// </summary>
    [SwaggerSchema("Başlangıç saati (opsiyonel). Örn: 08:30, 09:00:00", Nullable = true)]
    public string? StartTime { get; set; }

    [SwaggerSchema("Bitiş saati (opsiyonel). Örn: 18:00, 23:59:59", Nullable = true)]
    public string? EndTime { get; set; }
}
