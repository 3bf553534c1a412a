/*
 * Holds one stock-count row as p_StokSayimGetir and p_StokSayimGetir_Isle return it.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokSayimListesi
    {
        public int? ID { get; set; }
        public DateTime? Tarih { get; set; }
        public int? StokID { get; set; }
        /// <summary>
        /// Birim/Miktar and TemelBirim/TemelMiktar are two separate pairs; nothing here converts
        /// between them or checks that they agree.
        /// </summary>
        public string? Birim { get; set; }
        public decimal? Miktar { get; set; }
        public string? TemelBirim { get; set; }
        public decimal? TemelMiktar { get; set; }
        public int? DepoID { get; set; }
        public string? Depo { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        /// <summary>
        /// Silindi is bool?, so null and false are distinct values.
        /// </summary>
        public bool? Silindi { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public string? SilenKullanici { get; set; }
        /// <summary>
        /// Barkod, StokKod and StokIsim share names and types with StokListesi columns, so a count
        /// row carries them beside StokID.
        /// </summary>
        public string? Barkod { get; set; }
        public string? StokKod { get; set; }
        public string? StokIsim { get; set; }
    }
}
