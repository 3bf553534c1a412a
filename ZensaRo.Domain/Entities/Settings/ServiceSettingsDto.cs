/*
 * Service module options where even yes-or-no settings, such as PostToCustomer and
 * AllowSaveWithoutItem, are strings, so callers must interpret the text themselves. Every value
 * starts null on a new instance.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class ServiceSettingsDto
    {
        public string DefaultProductBrand { get; set; }
        public string DefaultReceiptStatus { get; set; }
        public string PostToCustomer { get; set; }
        public string PostToStockMovement { get; set; }
        public string VatRate { get; set; }
        public string VatStatus { get; set; }
        public string DisableStockPriceChange { get; set; }
        public string DecimalCount { get; set; }
        public string DecimalPriceCount { get; set; }
        public string AutoTransferProductInfoToCustomerCard { get; set; }
        public string AllowSaveWithoutItem { get; set; }
    }
}
