/*
 * Holds one inventory report row: the Devir, Giren, Cikan and Kalan quantity columns,
 * EnvanterBirimFiyat, EnvanterTutari and six GrupKodu strings. Nothing here computes KalanMiktar
 * or EnvanterTutari from the other columns, so they match only if they were filled consistently.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StokEnvanterRaporu
    {
        public int? StokID { get; set; }
        public string? StokIsim { get; set; }
        public string? OlcuBirimi { get; set; }
        public decimal? DevirMiktariGiris { get; set; }
        public decimal? DevirMiktariCikis { get; set; }
        public decimal? GirenMiktar { get; set; }
        public decimal? CikanMiktar { get; set; }
        public decimal? KalanMiktar { get; set; }
        public decimal? EnvanterBirimFiyat { get; set; }
        public string GrupKodu1 { get; set; }
        public string GrupKodu2 { get; set; }
        public string GrupKodu3 { get; set; }
        public string GrupKodu4 { get; set; }
        public string GrupKodu5 { get; set; }
        public string GrupKodu6 { get; set; }
        public decimal? EnvanterTutari { get; set; }
    }
}
