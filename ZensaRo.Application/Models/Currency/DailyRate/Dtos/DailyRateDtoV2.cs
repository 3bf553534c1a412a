/*
 * Declares DailyRateDtoV2, a rate row that matches DailyRateDto property for property. Every value
 * defaults to null, so a rate that was never set reads as null, not 0.
 */
namespace ZensaRo.Application.Models.Currency.DailyRate.Dtos
{
    public class DailyRateDtoV2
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
