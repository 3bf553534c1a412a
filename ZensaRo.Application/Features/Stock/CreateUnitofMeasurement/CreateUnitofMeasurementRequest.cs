/*
 * Carries the fields for creating a unit of measurement through MediatR, answered with a Response
 * wrapping a CreateUnitofMeasurementResponse; every field is nullable, and defaults are supplied
 * when a field is omitted.
 */
using Swashbuckle.AspNetCore.Annotations;
using MediatR;

namespace ZensaRo.Application.Features.Stock.CreateUnitofMeasurement;

public class CreateUnitofMeasurementRequest : IRequest<Response<CreateUnitofMeasurementResponse>>
{

    [SwaggerSchema("BirimId", Nullable = true)]
    public int? UnitID { get; set; } = -1;

    [SwaggerSchema("BirimAdi", Nullable = true)]
    public string? UnitName { get; set; } = string.Empty;

    [SwaggerSchema("BirimKodu", Nullable = true)]
    public string? UnitCode { get; set; } = string.Empty;

    [SwaggerSchema("GlobalBirimKodu", Nullable = true)]
    public string? GlobalUnitCode { get; set; } = string.Empty;
}
