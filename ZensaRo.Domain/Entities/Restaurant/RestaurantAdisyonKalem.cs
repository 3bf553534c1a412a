/*
 * Maps one row of the RestaurantAdisyonKalem table, named explicitly so renaming the class leaves
 * the table unchanged. With no Column attributes, each property name is taken as its column name,
 * and every column is nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Restaurant
{
    [Table("RestaurantAdisyonKalem")]
    public class RestaurantAdisyonKalem
    {
        public string? AdisyonNo { get; set; }
        public int? MasaID { get; set; }
        public string? StokKod { get; set; }
        public string? StokIsim { get; set; }
        public decimal? Fiyat { get; set; }
        public decimal? Miktar { get; set; }
        public decimal? Tutar { get; set; }
        public decimal? Indirim { get; set; }
        /// <summary>
        /// Silindi and Aktarildi are nullable flags, so code that filters on them must treat null
        /// separately from false.
        /// </summary>
        public bool? Silindi { get; set; }
        public decimal? IptalYazdirilanMiktar { get; set; }
        public bool? Aktarildi { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string? DuzenlemeYapanKullanici { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? Aciklama { get; set; }
    }
}
