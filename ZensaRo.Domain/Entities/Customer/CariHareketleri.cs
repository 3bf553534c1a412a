/*
 * Account movement mapped to the CariHareketleri table. It records the date, due date, slip
 * number, Borc and Alacak, and DovizBorc and DovizAlacak with Kur and DovizID. It also has create,
 * edit and delete audit fields and a parent link through UstID.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Customer
{
    [Table("CariHareketleri")]
    public class CariHareketleri
    {
        public int? CariHareketleriID { get; set; }
        public int? SubeID { get; set; }
        public int? CariID { get; set; }
        public DateTime? Tarih { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public string? FisNo { get; set; }
        public string? HareketTipi { get; set; }
        /// <summary>
        /// Kept as text beside the separate Borc and Alacak amounts; nothing in this class keeps
        /// them in step.
        /// </summary>
        public string? BA { get; set; }
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        public decimal? DovizBorc { get; set; }
        public decimal? DovizAlacak { get; set; }
        public decimal? Kur { get; set; }
        public int? DovizID { get; set; }
        public string? Aciklama { get; set; }
        public int? GrupKodu1ID { get; set; }
        public int? PlasiyerID { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        /// <summary>
        /// Non-nullable and false by default; SilinenTarih and SilenKullanici stay null unless a
        /// deletion fills them.
        /// </summary>
        public bool Silindi { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public string? SilenKullanici { get; set; }
        public int? UstID { get; set; }
        public string? Baglanti { get; set; }
        public string? GuidID { get; set; }
        public string? RefNo { get; set; }
        public string? Tip { get; set; }
        public bool? DovizHareketineIsle { get; set; }
        public string? RestaurantAciklama { get; set; }
        /// <summary>
        /// FaturaGrupKodu and FaturaGrupKod are two separate properties, and each is mapped on its
        /// own.
        /// </summary>
        public string? FaturaGrupKodu { get; set; }
        public string? FaturaGrupKod { get; set; }
        public bool? TaksitIade { get; set; }
        public string? TaksitIadeCariHareketleri { get; set; }
    }
}
