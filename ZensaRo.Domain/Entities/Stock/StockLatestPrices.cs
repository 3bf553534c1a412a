/*
 * The newest purchase (Alis) and sale (Satis) price of each of the four price slots of one stock;
 * null where the slot has no price.
 */
namespace ZensaRo.Domain.Entities.Stock;

public class StockLatestPrices
{
    public int StokID { get; set; }
    public decimal? AlisFiyat1 { get; set; }
    public decimal? AlisFiyat2 { get; set; }
    public decimal? AlisFiyat3 { get; set; }
    public decimal? AlisFiyat4 { get; set; }
    public decimal? SatisFiyat1 { get; set; }
    public decimal? SatisFiyat2 { get; set; }
    public decimal? SatisFiyat3 { get; set; }
    public decimal? SatisFiyat4 { get; set; }
}
