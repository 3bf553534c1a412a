/*
 * One currency's daily rates. Purchase and Sale always hold a number, zero on a new instance,
 * while the effective rates may be null.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class DailyCurrencySettingsDto
    {
        public int? CurrencyId { get; set; }
        public string CurrencyCode { get; set; }
        public decimal Purchase { get; set; }
        public decimal Sale { get; set; }
        public decimal? EffectivePurchase { get; set; }
        public decimal? EffectiveSale { get; set; }
    }
}
