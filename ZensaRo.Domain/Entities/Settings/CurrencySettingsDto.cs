/*
 * Holds one rate setting per document kind as text, plus an optional fixed-rate flag. The strings
 * are not validated, and they stay null on a new instance despite their non-nullable type.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class CurrencySettingsDto
    {
        public string PurchaseInvoiceRate { get; set; }
        public string PurchaseDispatchRate { get; set; }
        public string SalesDispatchRate { get; set; }
        public string ReceivedOrderRate { get; set; }
        public string GivenOrderRate { get; set; }
        public string DemandRate { get; set; }
        public string OfferRate { get; set; }
        public bool? UseFixedRate { get; set; }
    }
}
