/*
 * Holds one measurement unit row whose BirimID is nullable, so an unset id reads as null rather
 * than 0.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class OlcuBirimleri
    {
        public int? BirimID { get; set; }
        public string? BirimAdi { get; set; }
        public string? BirimKodu { get; set; }
        public string? GlobalBirimKodu { get; set; }
    }
}
