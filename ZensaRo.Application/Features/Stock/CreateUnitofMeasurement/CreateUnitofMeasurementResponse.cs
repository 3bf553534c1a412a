/*
 * Holds the id that the unit-of-measurement handler reads from the procedure's scalar result.
 */
namespace ZensaRo.Application.Features.Stock.CreateUnitofMeasurement
{
    public class CreateUnitofMeasurementResponse
    {
        public int UnitId { get; set; }
    }
}
