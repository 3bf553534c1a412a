/*
 * Three rate rows made of nullable properties. GunlukKur and GunlukKurV2 match member for member,
 * while GunlukKur2 has no DovizKod string. All three line up by position and type with the
 * properties of DailyRateDto, but the names differ, so a copy must pair them explicitly rather
 * than by name.
 */
namespace ZensaRo.Application.Models.Currency.DailyRate.Entity
{
    public class GunlukKur
    {
        public int? KurID { get; set; }

        public int? DovizID { get; set; }

        public decimal? Alis { get; set; }

        public decimal? Satis { get; set; }

        public decimal? EfektifAlis { get; set; }

        public decimal? EfektifSatis { get; set; }

        public DateTime? Tarih { get; set; }

        public string DovizKod { get; set; }
    }

    public class GunlukKur2
    {
        public int? KurID { get; set; }

        public int? DovizID { get; set; }

        public decimal? Alis { get; set; }

        public decimal? Satis { get; set; }

        public decimal? EfektifAlis { get; set; }

        public decimal? EfektifSatis { get; set; }

        public DateTime? Tarih { get; set; }
    }

    public class GunlukKurV2
    {
        public int? KurID { get; set; }

        public int? DovizID { get; set; }

        public decimal? Alis { get; set; }

        public decimal? Satis { get; set; }

        public decimal? EfektifAlis { get; set; }

        public decimal? EfektifSatis { get; set; }

        public DateTime? Tarih { get; set; }

        public string DovizKod { get; set; }

    }
}
