/*
 * StUnitsDto is a third copy of the unit shape, identical to StockUnitDto and StUnitInfo. A change
 * to one does not reach the others and must be repeated by hand.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StUnitsDto
    {
        public int? StockUnitID { get; set; }
        public int? StockID { get; set; }
        public string? UnitCode { get; set; }
        public string? UnitName { get; set; }
        public decimal? Numerator { get; set; }
        public decimal? Denominator { get; set; }
        public string? Barcode { get; set; }
        public decimal? Width { get; set; }
        public decimal? Length { get; set; }
        public decimal? Height { get; set; }
        public decimal? Weight { get; set; }
    }
}
