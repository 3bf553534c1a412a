/*
 * Company code, name and year; unlike Sirket, every field here is non-nullable.
 */
namespace ZensaRo.Domain.Entities.General
{
    public class vw_Sirketler
    {
        public int ID { get; set; }
        public string SirketKodu { get; set; }
        public string SirketAdi { get; set; }
        public int Yil { get; set; }
    }
}
