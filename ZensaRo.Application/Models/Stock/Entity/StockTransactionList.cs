/*
 * Holds one stock movement line with document, warehouse, price, currency, VAT and discount
 * values, and carries its serial lines in stockSeriesLists. Amounts such as VatAmount,
 * DiscountedAmount and VatIncludedAmount are plain stored values: nothing here derives them from
 * Price, Quantity or the rates, so they agree only if they are set together. TransactionDate and
 * Serial are value types, reading DateTime.MinValue and '\0' when unset.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StockTransactionList
    {
        public int? ParentID { get; set; }
        public int? StockTransactionID { get; set; }
        public int? BranchID { get; set; }
        public string StockID { get; set; }
        public string? StockName { get; set; }
        public DateTime TransactionDate { get; set; }
        public string DocumentNo { get; set; }
        public string? DocumentType { get; set; }
        public string? InWarehouseID { get; set; }
        public string? OutWarehouseID { get; set; }
        public string? SalesRepresentative { get; set; }
        public string? InOutCode { get; set; }
        public string? WarehouseTransferCode { get; set; }
        public decimal? Quantity { get; set; }
        public string? Unit { get; set; }
        public decimal? BaseQuantity { get; set; }
        public string? BaseUnit { get; set; }
        public decimal? Price { get; set; }
        public decimal? Amount { get; set; }
        public decimal? CurrencyPrice { get; set; }
        public string? CurrencyID { get; set; }
        public decimal? CurrencyAmount { get; set; }
        public string? Description { get; set; }
        public string? CreatedByUser { get; set; }
        public decimal? ExchangeRate { get; set; }
        public decimal? VatRate { get; set; }
        public string? VatIncluded { get; set; }
        public decimal? Discount1 { get; set; }
        public decimal? Discount2 { get; set; }
        public decimal? Discount3 { get; set; }
        public decimal? Discount4 { get; set; }
        public decimal? Discount5 { get; set; }
        public decimal? Discount6 { get; set; }
        public int? Maturity { get; set; }
        /// <summary>
        /// WithholdingShare and WithholdingDenominator are separate nullable ints, so dividing them
        /// needs a null check and a zero check, because int division by 0 throws.
        /// </summary>
        public int? WithholdingShare { get; set; }
        public int? WithholdingDenominator { get; set; }
        public string? Note1 { get; set; }
        public string? Note2 { get; set; }
        public string? Note3 { get; set; }
        public string? Note4 { get; set; }
        public decimal? VatIncludedUnitPrice { get; set; }
        public decimal? VatIncludedAmount { get; set; }
        public decimal? DiscountedAmount { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? VatAmount { get; set; }
        public int? OrderNo { get; set; }
        public string? Type { get; set; }
        /// <summary>
        /// Processed starts as true on every new instance, so a line counts as processed unless
        /// code sets it to false or null.
        /// </summary>
        public bool? Processed { get; set; } = true;
        public char Serial { get; set; }
        public Guid? ConnectionID { get; set; }
        public string? Barcode { get; set; }
        public decimal? VatIncludedDiscountedAmount { get; set; }
        /// <summary>
        /// stockSeriesLists is created empty with each instance, so serial lines can be added
        /// straight after construction. It is null only if something assigns null through the
        /// public setter.
        /// </summary>
        public List<StockSeriesList> stockSeriesLists { get; set; } = new List<StockSeriesList>();
    }
}
