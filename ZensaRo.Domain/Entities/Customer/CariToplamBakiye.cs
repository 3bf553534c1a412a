/*
 * One total per currency; Bakiye is stored, not derived from ToplamBorc and ToplamAlacak.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CariToplamBakiye
    {
        public string? DovizCinsi { get; set; }
        public decimal? ToplamBorc { get; set; }
        public decimal? ToplamAlacak { get; set; }
        public decimal? Bakiye { get; set; }
    }
}
