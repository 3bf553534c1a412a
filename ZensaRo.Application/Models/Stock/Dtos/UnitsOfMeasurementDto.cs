/*
 * One unit of measure record with an id, a name, a local code and a separate GlobalUnitCode, all
 * nullable.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class UnitsOfMeasurementDto
    {
        public int? UnitID { get; set; }
        public string? UnitName { get; set; }
        public string? UnitCode { get; set; }
        public string? GlobalUnitCode { get; set; }
    }
}
