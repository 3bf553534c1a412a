/*
 * One currency's buy, sell and cash rates for a Date, all nullable. Its eight properties match
 * those of DailyRateDtoV2 exactly, so either one can be filled from the other by name.
 */
namespace ZensaRo.Application.Models.Currency.DailyRate
{
    public class DailyRateDto
    {
        public int? ExchangeRateID { get; set; }

        public int? CurrencyID { get; set; }

        public decimal? BuyRate { get; set; }

        public decimal? SellRate { get; set; }

        public decimal? CashBuyRate { get; set; }

        public decimal? CashSellRate { get; set; }

        public DateTime? Date { get; set; }

        public string CurrencyCode { get; set; }
    }
}
