/*
 * The newest StokFiyatlar row of one stock, price type, slot and unit, as a price update needs it.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class StockPriceUpdateLookup
{
    public int StokFiyatID { get; set; }
    public string? DovizKod { get; set; }
    public string? BirimKodu { get; set; }
    public string? BirimAdi { get; set; }
    public int KaynakTuru { get; set; }
    public decimal KarMarji { get; set; }
}
