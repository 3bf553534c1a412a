/*
 * Sales invoice options in a single unprefixed class, unlike the prefixed per-document groups
 * elsewhere. Every switch is a plain bool, so a new instance reads false for each one rather than
 * unset. Every string, including the decimal digits and exchange rate, starts null despite its
 * non-nullable type.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class SalesInvoiceSettingsDto
    {
        public bool DisableStockPriceChange { get; set; }
        public string VatRate { get; set; }
        public string Vat { get; set; }
        public string DecimalDigits { get; set; }
        public string DecimalDigitsPrice { get; set; }
        public string DecimalDigitsTotal { get; set; }
        public bool PostToCustomer { get; set; }
        public bool PostToStockTransaction { get; set; }
        public string ExchangeRate { get; set; }
        public bool UseFastRowSearch { get; set; }
        /// <summary>
        /// The four Search flags are independent bools, and nothing here requires at least one of
        /// them to be true.
        /// </summary>
        public bool SearchStockName { get; set; }
        public bool SearchStockCode { get; set; }
        public bool SearchBarcode { get; set; }
        public bool SearchBalance { get; set; }
        public bool UseEDocument { get; set; }
        public string StockGuidePosition { get; set; }
        public bool UseAmountBasedUnitPrice { get; set; }
        public string DefaultCustomer { get; set; }
        public string ListFont { get; set; }
        public bool CumulativeStocks { get; set; }
        public string FocusOnNextRow { get; set; }
        public bool CustomerLastPriceIncludeVat { get; set; }
    }
}
