/*
 * Holds the full unit-of-measure list returned by the list handler.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetUnitsOfMeasurement;

public class GetUnitsOfMeasurementResponse
{
    public List<UnitsOfMeasurementDto> Data { get; set; }
}
