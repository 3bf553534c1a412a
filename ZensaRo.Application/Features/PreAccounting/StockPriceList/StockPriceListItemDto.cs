/*
 * Carries one stock row for a price list, with its id, code, name, balance, four sales prices,
 * four purchase prices and a currency code; every member is nullable, so a missing value stays
 * null instead of becoming zero.
 */
namespace ZensaRo.Application.Features.PreAccounting.StockPriceList
{
    public class StockPriceListItemDto
    {
        public int? StockId { get; set; }
        public string? StockCode { get; set; }
        public string? StockName { get; set; }
        public decimal? Balance { get; set; }
        public decimal? SalesPrice1 { get; set; }
        public decimal? SalesPrice2 { get; set; }
        public decimal? SalesPrice3 { get; set; }
        public decimal? SalesPrice4 { get; set; }
        public decimal? PurchasePrice1 { get; set; }
        public decimal? PurchasePrice2 { get; set; }
        public decimal? PurchasePrice3 { get; set; }
        public decimal? PurchasePrice4 { get; set; }
        public string? CurrencyCode { get; set; }
    }
}
