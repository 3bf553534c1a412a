/*
 * A summed stock quantity (one-value query result).
 */
namespace ZensaRo.Domain.Entities.Stock;

public class StBakiyesi
{
    public decimal Bakiye { get; set; }
}
