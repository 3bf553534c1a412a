/*
 * Production decimal counts as text and an optional purchase-price update switch.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class ProductionSettingsDto
    {
        public string DecimalCount { get; set; }
        public string PriceDecimalCount { get; set; }
        public bool? UpdatePurchasePrice { get; set; }
    }
}
