/*
 * Holds one unit of a stock: its code, name, Numerator and Denominator, barcode, and four size and
 * weight values. vw_StockListDto holds a list of this type for its units.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockUnitDto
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
