/*
 * Same layout as CariToplamBakiye1 with AltToplamBakiyesi last; its DovizCinsi likewise starts
 * null despite the non-nullable type.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class CariToplamBakiye2
    {
        public string DovizCinsi { get; set; }
        public decimal? ToplamBorc { get; set; }
        public decimal? ToplamAlacak { get; set; }
        public decimal? AltToplamBakiyesi { get; set; }
    }
}
