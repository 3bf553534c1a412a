/*
 * One row per uncounted stock, giving its id, name, unit of measure and balance, all nullable.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class UncountedStocksListDto
    {
        public int? StockId { get; set; }
        public string? StockName { get; set; }
        public string? UnitOfMeasure { get; set; }
        public decimal? Balance { get; set; }
    }
}
