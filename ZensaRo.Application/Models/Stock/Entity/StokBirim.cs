/*
 * Holds one unit row with exactly the members of StBirimler.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokBirim
    {
        public int? StokBirimID { get; set; }
        public int? StokID { get; set; }
        public string? BirimKodu { get; set; }
        public string? BirimAdi { get; set; }
        /// <summary>
        /// Pay and Payda are unchecked nullable decimals: dividing by Payda gives null if either is
        /// null and throws DivideByZeroException when Payda is 0.
        /// </summary>
        public decimal? Pay { get; set; }
        public decimal? Payda { get; set; }
        public string? Barkod { get; set; }
        public decimal? En { get; set; }
        public decimal? Boy { get; set; }
        public decimal? Yukseklik { get; set; }
        public decimal? Agirlik { get; set; }
    }
}
