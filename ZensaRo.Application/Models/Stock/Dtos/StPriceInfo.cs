/*
 * One price entry of a stock, numbered by Order, with currency, unit, type, source and margin.
 * Order, Price and ProfitMargin are plain value types, so an omitted value reads as 0, not null.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StPriceInfo
    {
        public int? StockPriceID { get; set; }
        public int? StockID { get; set; }
        public int Order { get; set; }
        public string? CurrencyCode { get; set; }
        public decimal Price { get; set; }
        public string? UnitCode { get; set; }
        public string? UnitName { get; set; }
        public string? Type { get; set; }
        public string? SourceType { get; set; }
        public decimal ProfitMargin { get; set; }
        public decimal? TotalAmount { get; set; }
    }
}
