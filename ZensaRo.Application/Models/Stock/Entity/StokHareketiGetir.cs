/*
 * Holds one stock movement row in which every member is nullable and ids sit next to their codes:
 * DepoID and DepoKod, Plasiyer and PlasiyerKod, DovizID and DovizKod, GrupKodu1ID and GrupKodu1.
 * Nothing here checks that each pair refers to the same record.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokHareketiGetir
    {
        public int? StokHareketleriID { get; set; }
        public int? StokID { get; set; }
        public DateTime? IslemTarihi { get; set; }
        public string? BelgeNo { get; set; }
        public string? BelgeTipi { get; set; }
        public int? DepoID { get; set; }
        public string? DepoKod { get; set; }
        public int? Plasiyer { get; set; }
        public string? PlasiyerKod { get; set; }
        /// <summary>
        /// GC is a string here but a char in StockSeriesList, so copying between the two needs an
        /// explicit conversion and a check for null or empty text.
        /// </summary>
        public string? GC { get; set; }
        public decimal? Miktar { get; set; }
        public string? Birim { get; set; }
        public decimal? TemelMiktar { get; set; }
        public string? TemelBirim { get; set; }
        public decimal? Fiyat { get; set; }
        public decimal? Tutar { get; set; }
        public decimal? DovizFiyat { get; set; }
        public int? DovizID { get; set; }
        public string? DovizKod { get; set; }
        public decimal? DovizTutar { get; set; }
        public decimal? Kur { get; set; }
        public string? Aciklama { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        /// <summary>
        /// Silindi, SilinenTarih and SilenKullanici are set independently; nothing here stamps the
        /// date or the user when Silindi changes.
        /// </summary>
        public bool? Silindi { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public string? SilenKullanici { get; set; }
        public bool? Islenmis { get; set; }
        public int? UstID { get; set; }
        public string? Tip { get; set; }
        public int? GrupKodu1ID { get; set; }
        public string? GrupKodu1 { get; set; }


        private List<StokSerileriGetir> StokSerileri { get; set; } = new List<StokSerileriGetir>();
    }
}
