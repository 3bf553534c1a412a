/*
 * Warehouse options stored entirely as strings, including ones that read as switches, such as
 * Cumulative and DisableStockPriceChange.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class WarehouseSettingsDto
    {
        public string DecimalPlaces { get; set; }
        public string DisableStockPriceChange { get; set; }
        public string VatRate { get; set; }
        public string Vat { get; set; }
        public string Cumulative { get; set; }
        public string ListFont { get; set; }
        public string PriceDecimalPlaces { get; set; }
    }
}
