/*
 * Holds one price list row that keeps the decimal Satis1–4 and Alis1–4 values beside the string
 * columns GSatis1–4, GAlis1–4 and Sira; StokID is the only nullable int.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokFiyatListesi
    {
        public string Sira { get; set; }
        public int? StokID { get; set; }
        public string StokKod { get; set; }
        public string StokIsim { get; set; }
        public string GSatis1 { get; set; }
        public string GSatis2 { get; set; }
        public string GSatis3 { get; set; }
        public string GSatis4 { get; set; }
        public string GAlis1 { get; set; }
        public string GAlis2 { get; set; }
        public string GAlis3 { get; set; }
        public string GAlis4 { get; set; }
        public decimal? Satis1 { get; set; }
        public decimal? Satis2 { get; set; }
        public decimal? Satis3 { get; set; }
        public decimal? Satis4 { get; set; }
        public decimal? Alis1 { get; set; }
        public decimal? Alis2 { get; set; }
        public decimal? Alis3 { get; set; }
        public decimal? Alis4 { get; set; }
        /// <summary>
        /// YeniFiyat and KarMarji are strings, so numeric use needs parsing. For example,
        /// decimal.Parse("12,5", CultureInfo.InvariantCulture) reads the comma as a group separator
        /// and returns 125, not 12.5.
        /// </summary>
        public string YeniFiyat { get; set; }
        public string KarMarji { get; set; }
    }
}
