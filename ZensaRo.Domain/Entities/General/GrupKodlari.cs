/*
 * Group code record with a name, a type, a colour and audit fields; its strings are non-nullable
 * but have no initializer, so each holds null in a new instance until set.
 */
namespace ZensaRo.Domain.Entities.General
{
    public class GrupKodlari
    {
        public int GrupKodID { get; set; }
        public string GrupKod { get; set; }
        public string GrupIsim { get; set; }
        public string Tur { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string KayitYapanKullanici { get; set; }
        public string Aciklama1 { get; set; }
        public string Renk { get; set; }
    }
}
