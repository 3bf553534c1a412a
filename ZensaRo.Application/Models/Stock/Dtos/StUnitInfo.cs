/*
 * StUnitInfo repeats the eleven unit properties of StockUnitDto and StUnitsDto. Numerator and
 * Denominator are nullable and unchecked, so any division by Denominator must handle null and
 * zero.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StUnitInfo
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
