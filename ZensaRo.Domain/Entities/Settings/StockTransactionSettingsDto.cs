/*
 * Stock transaction decimal digits as text and a cumulative stock-based switch.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class StockTransactionSettingsDto
    {
        public string? DecimalDigits { get; set; }
        public bool UseCumulativeInStockBased { get; set; }
        public string? DecimalDigitsPrice { get; set; }
    }
}
