/*
 * Carries the one unit of measure found for the requested code.
 */
using ZensaRo.Application.Models.Stock.Dtos;

namespace ZensaRo.Application.Features.Stock.GetUnitsOfMeasurementTable;

public class GetUnitsOfMeasurementTableResponse
{
    public UnitsOfMeasurementDto Data { get; set; }
}
