/*
 * Holds one code row with an int ID and nullable text columns; Orani is stored as text, not as a
 * number.
 */
namespace ZensaRo.Application.Models.Stock.Entity
{
    public class IstisnaKodlari
    {
        public int ID { get; set; }
        public string? Kodu { get; set; }
        public string? Adi { get; set; }
        public string? Grubu { get; set; }
        public string? Orani { get; set; }
    }
}
