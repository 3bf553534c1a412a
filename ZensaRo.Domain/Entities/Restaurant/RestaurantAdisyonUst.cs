/*
 * Maps the RestaurantAdisyonUst table, with every column nullable. AdisyonNo and MasaID also
 * appear by the same names on RestaurantAdisyonKalem. IptalEdildi and Acik are nullable flags, so
 * null must be handled separately from false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Restaurant
{
    [Table("RestaurantAdisyonUst")]
    public class RestaurantAdisyonUst
    {
        public int? FaturaID { get; set; }
        public int? MasaID { get; set; }
        public string? AdisyonNo { get; set; }
        public bool? IptalEdildi { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public int? CariId { get; set; }
        public string? CariIsim { get; set; }
        public decimal? Tutar { get; set; }
        public bool? Acik { get; set; }
        public string? Aciklama { get; set; }
    }
}
