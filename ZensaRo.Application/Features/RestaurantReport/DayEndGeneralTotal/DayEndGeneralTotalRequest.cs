/*
 * Carries the date strings and optional clock times for the day-end sales invoice total. MediatR
 * routes it to the handler, which parses the strings and returns the total together with the
 * invoice rows.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndGeneralTotal;

public class DayEndGeneralTotalRequest : IRequest<Response<DayEndGeneralTotalResponse>>
{
    [SwaggerSchema("Başlangıç saati (opsiyonel). Örn: 08:30, 09:00:00", Nullable = true)]
    public string? StartTime { get; set; }

    [SwaggerSchema("Bitiş saati (opsiyonel). Örn: 18:00, 23:59:59", Nullable = true)]
    public string? EndTime { get; set; }

    /// <summary>
    /// Defaults to empty rather than null, so an omitted value is caught by the validator's
    /// NotEmpty rule.
    /// </summary>
    [SwaggerSchema("Başlangıç tarihi. Örn: 10.01.2025, 2025-01-10", Nullable = false)]
    public string StartDate { get; set; } = string.Empty;

    [SwaggerSchema("Bitiş tarihi. Örn: 10.01.2025, 2025-01-10", Nullable = false)]
    public string EndDate { get; set; } = string.Empty;
}
