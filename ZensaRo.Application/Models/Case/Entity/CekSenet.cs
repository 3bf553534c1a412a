/*
 * Declares CekSenet, a flat record of nullable properties with no behaviour. CariKod and CariIsim
 * are plain strings held beside CariID, and nothing here refreshes them when CariID changes. Tutar
 * is decimal? and the dates are DateTime?, so a missing amount or date stays null rather than 0 or
 * the minimum date. Silindi is a bool? kept with SilinenTarih and SilenKullanici, so the flag has
 * three states. CekSenetIslemler holds a CekSenetID of the same int? type as ID here.
 */
namespace ZensaRo.Application.Models.Case.Entity
{
    public class CekSenet
    {
        public int? ID { get; set; }

        public string IslemTuru { get; set; }

        public string BordroNo { get; set; }

        public DateTime? KayitTarihi { get; set; }

        public int? CariID { get; set; }

        public string CariKod { get; set; }

        public string CariIsim { get; set; }

        public string AC { get; set; }

        public string AsilBorclu { get; set; }

        public string CiroEden { get; set; }

        public bool? CariyeIslensin { get; set; }

        public DateTime? VadeTarihi { get; set; }

        public DateTime? OdemeTarihi { get; set; }

        public string HesapNo { get; set; }

        public string IbanNo { get; set; }

        public string Banka { get; set; }

        public string Sube { get; set; }

        public string Il { get; set; }

        public string Ilce { get; set; }

        public string SeriNo { get; set; }

        public string Aciklama1 { get; set; }

        public string Aciklama2 { get; set; }

        public decimal? Tutar { get; set; }

        public DateTime? KayitTarihi_DB { get; set; }

        public string KayitYapanKullanici { get; set; }

        public DateTime? DuzenlemeTarihi { get; set; }

        public string DuzenlemeYapanKullanici { get; set; }

        public bool? Silindi { get; set; }

        public DateTime? SilinenTarih { get; set; }

        public string SilenKullanici { get; set; }

        public string Tipi { get; set; }

        public int? GrupKodu1ID { get; set; }

        public string GrupKodu1 { get; set; }

        public string TakipNo { get; set; }
    }
}
