/*
 * Holds one price row for a StokID with every member nullable, including Sira, Fiyat and KarMarji;
 * StFiyatBilgisi uses the same names with string ids.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokFiyatlar
    {
        public int? StokFiyatID { get; set; }
        public int? StokID { get; set; }
        public int? Sira { get; set; }
        public string? DovizKod { get; set; }
        public decimal? Fiyat { get; set; }
        public string? BirimKodu { get; set; }
        public string? BirimAdi { get; set; }
        public string? Tip { get; set; }
        public int? KaynakTuru { get; set; }
        public decimal? KarMarji { get; set; }
        public decimal? Tutar { get; set; }
    }
}
