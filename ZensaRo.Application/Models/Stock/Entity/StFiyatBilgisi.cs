/*
 * Holds one price row like StokFiyatlar, but StokFiyatID, StokID and KaynakTuru are strings, and
 * Sira, Fiyat and KarMarji are non-nullable, so when unset they read 0 rather than null.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StFiyatBilgisi
    {
        public string? StokFiyatID { get; set; }
        public string? StokID { get; set; }
        public int Sira { get; set; }
        public string? DovizKodu { get; set; }
        public decimal Fiyat { get; set; }
        public string? BirimKodu { get; set; }
        public string? BirimAdi { get; set; }
        public string? Tip { get; set; }
        public string? KaynakTuru { get; set; }
        public decimal KarMarji { get; set; }
        public decimal? Tutar { get; set; }
    }
}
