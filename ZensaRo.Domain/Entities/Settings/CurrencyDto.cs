/*
 * Carries one currency's identity, display order, selection state and buy and sell rates, all
 * nullable so a partly filled row is still accepted.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class CurrencyDto
    {
        public int? CurrencyID { get; set; }
        public string? CurrencyCode { get; set; }
        public string? CurrencyName { get; set; }
        public int? Order { get; set; }
        public bool? IsSelected { get; set; }
        public int? IsDeleted { get; set; }
        public decimal? BuyRate { get; set; }
        public decimal? SellRate { get; set; }
    }
}
