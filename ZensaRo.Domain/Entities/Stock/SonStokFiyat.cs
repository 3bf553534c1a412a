/*
 * The price slot and currency code of a stock's latest purchase price for a unit.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class SonStokFiyat
{
    public int? Sira { get; set; }
    public string? DovizKod { get; set; }
}
