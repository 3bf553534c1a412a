/*
 * Carries a cash income report range as raw strings: required start and end dates and optional
 * start and end times. Nothing here parses them; the Swagger attributes only document sample
 * formats and mark the dates non-nullable and the times nullable.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.RestaurantReport.CashIncomeList;

public class CashIncomeListRequest : IRequest<Response<CashIncomeListResponse>>
{
    [SwaggerSchema("Başlangıç tarihi. Örn: 10.01.2025, 2025-01-10", Nullable = false)]
    public string StartDate { get; set; } = string.Empty;

    [SwaggerSchema("Bitiş tarihi. Örn: 10.01.2025, 2025-01-10", Nullable = false)]
    public string EndDate { get; set; } = string.Empty;

    [SwaggerSchema("Başlangıç saati (opsiyonel). Örn: 08:30, 09:00:00", Nullable = true)]
    public string? StartTime { get; set; }

    [SwaggerSchema("Bitiş saati (opsiyonel). Örn: 18:00, 23:59:59", Nullable = true)]
    public string? EndTime { get; set; }
}
