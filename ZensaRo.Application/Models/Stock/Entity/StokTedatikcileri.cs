/*
 * Holds one supplier row of a stock as p_StokTedarikcileriGetir returns it.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokTedatikcileri
    {
        public string? CariKodu { get; set; }
        public string? CariIsmi { get; set; }
        public int? StokID { get; set; }
        public int? StokTedarikciID { get; set; }
        public string? TedarikGunu { get; set; }
    }
}
