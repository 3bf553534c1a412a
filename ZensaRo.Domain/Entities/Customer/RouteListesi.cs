/*
 * One route row: a customer's id, code and name with Kullanici and Gun, both free strings.
 */
namespace ZensaRo.Domain.Entities.Customer
{
    public class RouteListesi
    {
        public int ID { get; set; }
        public int? CariID { get; set; }
        public string? CariKod { get; set; }
        public string? CariIsim { get; set; }
        public string? Kullanici { get; set; }
        public string? Gun { get; set; }
    }
}
