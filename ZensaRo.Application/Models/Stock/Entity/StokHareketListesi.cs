/*
 * Holds one row of p_StokHareketListesi: the stock movement view columns plus the running balance.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokHareketListesi : vw_StokHareketListesi
    {
        public decimal? Bakiye { get; set; }
    }
}
