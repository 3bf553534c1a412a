/*
 * Two shapes with no behaviour. CurrencyDto holds one currency with an order, a selection flag, an
 * int? deletion marker and nullable buy and sell rates. RouteList ties a non-nullable ID and a
 * customer's id, code and name to User and Day text.
 */
namespace ZensaRo.Application.Models.Currency.Dtos
{
    public class CurrencyDto
    {
        public int? CurrencyID { get; set; }

        public string CurrencyCode { get; set; }

        public string CurrencyName { get; set; }

        public int? Order { get; set; }

        public bool? IsSelected { get; set; }

        public int? IsDeleted { get; set; }

        public decimal? BuyRate { get; set; }

        public decimal? SellRate { get; set; }
    }

    public class RouteList
    {
        public int ID { get; set; }

        public int? CustomerID { get; set; }

        public string CustomerCode { get; set; }

        public string CustomerName { get; set; }

        public string User { get; set; }

        public string Day { get; set; }
    }
}
