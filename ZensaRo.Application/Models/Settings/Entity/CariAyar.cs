namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds the Cari settings. The flags are plain bools, so a missing value reads as false; the
    /// Ondalik values and CariRehberKonumlanma are nullable text.
    /// </summary>
    public class CariAyar
    {
        public bool CariKodunuOtomatikVer { get; set; }

        public bool CarideHizliRehberKullan { get; set; }

        public bool CariRiskAsiminaIzinVer { get; set; }

        public string? Ondalik { get; set; }

        public string? OndalikFiyat { get; set; }

        public bool CariSecimindeAciklamaNotunuGoster { get; set; }

        public string? CariRehberKonumlanma { get; set; }
    }
}
