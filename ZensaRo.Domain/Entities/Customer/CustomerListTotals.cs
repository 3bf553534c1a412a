/*
 * One-value results of the customer transaction list: the row count and the opening balances in
 * local and foreign currency.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CustomerListCounter
    {
        public int TotalCount { get; set; }
    }

    public class TlBakiyeSonucu
    {
        public decimal? Bakiye { get; set; }
    }

    public class DovizBakiyeSonucu
    {
        public decimal? DovizBakiye { get; set; }
    }
}
