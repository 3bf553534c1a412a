/*
 * Holds one uncounted-stock row: nullable StokID, StokIsim, OlcuBirimi text and a decimal Bakiye,
 * with no behaviour.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class SayilmayanStoklarListesi
    {
        public int? StokID { get; set; }
        public string? StokIsim { get; set; }
        public string? OlcuBirimi { get; set; }
        public decimal? Bakiye { get; set; }
    }
}
