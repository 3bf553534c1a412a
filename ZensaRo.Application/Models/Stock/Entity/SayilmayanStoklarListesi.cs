/*
 * Holds one uncounted-stock row: nullable StokID, StokIsim, OlcuBirimi text, a decimal Bakiye and
 * the warehouse name Depo, with no behaviour.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class SayilmayanStoklarListesi
    {
        public int? StokID { get; set; }
        public string? StokIsim { get; set; }
        public string? OlcuBirimi { get; set; }
        public decimal? Bakiye { get; set; }
        public string? Depo { get; set; }
    }
}
