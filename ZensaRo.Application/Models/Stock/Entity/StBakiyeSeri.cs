/*
 * Holds one balance row per DepoKod and SeriNo with four Aciklama texts; nothing here sums these
 * Bakiye values into the parent StBakiye total.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StBakiyeSeri
    {
        public string? DepoKod { get; set; }
        public string? DepoIsim { get; set; }
        public string? SeriNo { get; set; }
        public decimal? Bakiye { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public string? Aciklama3 { get; set; }
        public string? Aciklama4 { get; set; }


    }
}
