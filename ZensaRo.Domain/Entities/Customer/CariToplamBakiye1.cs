/*
 * DovizCinsi is declared non-nullable but has no initializer, so a new instance holds null until
 * set.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CariToplamBakiye1
    {
        public string DovizCinsi { get; set; }
        public decimal? ToplamBorc { get; set; }
        public decimal? ToplamAlacak { get; set; }
        public decimal? DevirBakiyesi { get; set; }
    }
}
