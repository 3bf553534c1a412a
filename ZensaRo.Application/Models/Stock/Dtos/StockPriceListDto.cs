/*
 * Carries one row of a price list: the stock, four sale and four purchase prices as decimals, and
 * four GeneralSale and four GeneralPurchase values held as text. The Sequence, NewPrice and
 * ProfitMargin values are strings as well.
 */
namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockPriceListDto
    {
        public string Sequence { get; set; }
        public int? StockID { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public string GeneralSale1 { get; set; }
        public string GeneralSale2 { get; set; }
        public string GeneralSale3 { get; set; }
        public string GeneralSale4 { get; set; }
        public string GeneralPurchase1 { get; set; }
        public string GeneralPurchase2 { get; set; }
        public string GeneralPurchase3 { get; set; }
        public string GeneralPurchase4 { get; set; }
        public decimal? Sale1 { get; set; }
        public decimal? Sale2 { get; set; }
        public decimal? Sale3 { get; set; }
        public decimal? Sale4 { get; set; }
        public decimal? Purchase1 { get; set; }
        public decimal? Purchase2 { get; set; }
        public decimal? Purchase3 { get; set; }
        public decimal? Purchase4 { get; set; }
        /// <summary>
        /// NewPrice and ProfitMargin are strings, so a consumer must parse them, and an empty or
        /// non-numeric value passes through this type as is.
        /// </summary>
        public string NewPrice { get; set; }
        public string ProfitMargin { get; set; }
    }
}
