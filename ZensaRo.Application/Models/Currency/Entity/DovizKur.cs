/*
 * Holds one currency row whose eight properties have the same types, in the same order, as those
 * of CurrencyDto.
 */
namespace ZensaRo.Application.Models.Currency.Entity
{
    public class DovizKur
    {
        public int? DovizID { get; set; }

        public string DovizKod { get; set; }

        public string DovizIsim { get; set; }

        public int? Sira { get; set; }

        public bool? Sec { get; set; }

        public int? Silindi { get; set; }

        public decimal? Alis { get; set; }

        public decimal? Satis { get; set; }
    }

}
