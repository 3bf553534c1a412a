/*
 * Holds one price line of a stock: order number, currency, price, unit code and name, a text Type
 * and a numeric SourceType, profit margin and total. Total arrives already set, and this type does
 * not compute it from the other values.
 */
using System;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class StockPriceDto
    {
        public int? StockPriceID { get; set; }
        public int? StockID { get; set; }
        public int? OrderNo { get; set; }
        public string CurrencyCode { get; set; }
        public decimal? Price { get; set; }
        public string UnitCode { get; set; }
        public string UnitName { get; set; }
        public string Type { get; set; }
        public int? SourceType { get; set; }
        public decimal? ProfitMargin { get; set; }
        public decimal? Total { get; set; }
    }
}
