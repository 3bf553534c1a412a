/*
 * Name-value setting tagged with a module and a time, with no length limits or mapping attributes,
 * unlike Parametreler.
 */
namespace ZensaRo.Domain.Entities.General
{
    public class OzelParametreler
    {
        public int ParametreID { get; set; }
        public string? ParametreAdi { get; set; }
        public string? Deger { get; set; }
        public string? Modul { get; set; }
        public DateTime? KayitZamani { get; set; }
    }
}
