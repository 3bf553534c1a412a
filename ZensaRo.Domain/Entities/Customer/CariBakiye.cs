/*
 * Holds a single nullable Balance, so null stays distinct from a zero balance.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CariBakiye
    {
        public decimal? Balance { get; set; }
    }
}
