/*
 * A flat record of nullable values with no behavior; every field is null until it is set.
 */
namespace ZensaRo.Domain.Entities.Invoice
{
    public class ClosedInvoiceInfo
    {
        public int? ID { get; set; }
        public int? KodID { get; set; }
        public string? Kod { get; set; }
        public string? Isim { get; set; }
        public decimal? Tutar { get; set; }
        public string? Tur { get; set; }
        public int? UstId { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        public bool? Silindi { get; set; }
        public DateTime? SilinenTarih { get; set; }
        public string? SilenKullanici { get; set; }
        /// <summary>
        /// Sil is a string kept beside the bool? Silindi, and the class ties the two together in no
        /// way.
        /// </summary>
        public string? Sil { get; set; }
        public DateTime? IslemTarihi { get; set; }
    }
}
