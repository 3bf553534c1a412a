/*
 * One interface text row, keyed by Modul, Adres and Dil, holding the translated value and a
 * default value.
 */
namespace ZensaRo.Application.Models.Language.Entity
{
    public class Diller
    {
        public int ID { get; set; }
        public string Modul { get; set; }
        public string Adres { get; set; }
        public string Deger { get; set; }
        public string Dil { get; set; }
        public string DefaultDeger { get; set; }
    }
}
