/*
 * Holds one serial row of a stock movement as p_StokSerileriGetir returns it.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokSerileriGetir
    {
        /// <summary>
        /// ID, StokID, HareketID and UstID are separate nullable ints; nothing here ties UstID to
        /// any other member.
        /// </summary>
        public int? ID { get; set; }
        public int? StokID { get; set; }
        public int? HareketID { get; set; }
        public int? UstID { get; set; }
        public string? SeriNo { get; set; }
        public DateTime? Tarih { get; set; }
        public string? GC { get; set; }
        /// <summary>
        /// StokSayimListesi pairs Birim/Miktar with TemelBirim/TemelMiktar; this class has only
        /// Miktar and Birim.
        /// </summary>
        public decimal? Miktar { get; set; }
        public string? Birim { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        public bool? Silindi { get; set; }
        public string? SilenKullanici { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public string? StokKod { get; set; }
        /// <summary>
        /// Sira is int? here but string? in StokListesi.
        /// </summary>
        public int? Sira { get; set; }
    }
}
