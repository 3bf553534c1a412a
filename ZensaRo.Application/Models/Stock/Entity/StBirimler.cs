/*
 * Holds one unit row for a StokID with Pay, Payda, Barkod, En, Boy, Yukseklik and Agirlik, all
 * nullable, matching StokBirim member for member.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StBirimler
    {
        public int? StokBirimID { get; set; }
        public int? StokID { get; set; }
        public string? BirimKodu { get; set; }
        public string? BirimAdi { get; set; }
        public decimal? Pay { get; set; }
        public decimal? Payda { get; set; }
        public string? Barkod { get; set; }
        public decimal? En { get; set; }
        public decimal? Boy { get; set; }
        public decimal? Yukseklik { get; set; }
        public decimal? Agirlik { get; set; }
    }
}
