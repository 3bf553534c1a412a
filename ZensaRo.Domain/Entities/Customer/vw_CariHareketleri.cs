/*
 * Holds one customer transaction line as read for listing, with branch, customer contact,
 * document, debit, credit and balance in local and foreign currency, and audit fields. Sira is a
 * long?, and Bakiye is stored per row rather than computed from Borc and Alacak in this class. The
 * four paging members at the end are [NotMapped], so the mapping neither reads nor writes them and
 * each row carries only the page figures set afterwards.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Customer
{
    public class vw_CariHareketleri
    {
        public long? Sira { get; set; }
        public int? CariHareketleriID { get; set; }
        public string? SubeIsim { get; set; }
        public int? SubeID { get; set; }
        public int? CariID { get; set; }
        public string? CariKod { get; set; }
        public string? CariIsim { get; set; }
        public string? Adres { get; set; }
        public string? Il { get; set; }
        public string? Ilce { get; set; }
        public string? Telefon1 { get; set; }
        public string? CepTelefonu { get; set; }
        public DateTime? Tarih { get; set; }
        public DateTime? VadeTarihi { get; set; }
        public string? FisNo { get; set; }
        public string? HareketTipi { get; set; }
        /// <summary>
        /// BA is a free string; this class does not limit it to particular letters.
        /// </summary>
        public string? BA { get; set; }
        public decimal? Borc { get; set; }
        public decimal? Alacak { get; set; }
        public decimal? Bakiye { get; set; }
        public decimal? DovizBorc { get; set; }
        public decimal? DovizAlacak { get; set; }
        public decimal? DovizBakiye { get; set; }
        public decimal? Kur { get; set; }
        public string? Aciklama { get; set; }
        public string? FaturaGrupKodu { get; set; }
        public string? DovizKod { get; set; }
        public string? PlasiyerIsim { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        public int? UstID { get; set; }
        public string? GibBelgeNo { get; set; }
        public string? Tip { get; set; }
        public string? RefNo { get; set; }
        public string? GuidID { get; set; }
        public bool? DovizHareketlineIsle { get; set; }
        /// <summary>
        /// Being non-nullable ints, these paging members read as 0 on any row where they were not
        /// set after loading.
        /// </summary>
        [NotMapped]
        public int TotalPages { get; set; }       // Toplam sayfa sayısı
        [NotMapped]
        public int TotalCount { get; set; }       // Toplam kayıt sayısı
        [NotMapped]
        public int PageNumber { get; set; }       // Mevcut sayfa numarası
        [NotMapped]
        public int PageSize { get; set; }         // Sayfa başına kayıt sayısı

    }

}
