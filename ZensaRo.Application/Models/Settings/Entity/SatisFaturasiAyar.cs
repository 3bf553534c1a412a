namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds the Satis invoice settings under unprefixed names that mirror the prefixed groups in
    /// FaturaModulAyarlari. The flags here are non-nullable bools, so an unset flag reads false
    /// rather than null. This matters when copying values to or from those nullable counterparts.
    /// </summary>
    public class SatisFaturasiAyar
    {
        public bool StokFiyatDegisimiYapilmasin { get; set; }

        public string? KdvOrani { get; set; }

        public string? Kdv { get; set; }

        public string? Ondalik { get; set; }

        public string? OndalikFiyat { get; set; }

        public string? GenelToplamOndalik { get; set; }

        public bool CariyeIslensin { get; set; }

        public bool StokHareketineIslensin { get; set; }

        public string? DovizKuru { get; set; }

        /// <summary>
        /// The four Arama flags below pair with AlisFaturasi_StokIsmiAra, StokKoduAra, BarkodAra
        /// and BakiyeAra.
        /// </summary>
        public bool SatirdaHizliAramaKullan { get; set; }

        public bool AramaStokIsim { get; set; }

        public bool AramaStokKodu { get; set; }

        public bool AramaBarkod { get; set; }

        public bool AramaBakiye { get; set; }

        public bool EBelge { get; set; }

        public string? StokRehberKonumlanma { get; set; }

        public bool TutarUzerindenBirimFiyatHesaplamayiKullan { get; set; }

        public string? VarsayilanCari { get; set; }

        public string? ListeYaziFontu { get; set; }

        public bool KumuleEt { get; set; }

        /// <summary>
        /// The Satis invoice counterpart of the values in AltSatiraGecildigindeAyar.
        /// </summary>
        public string? AltSatiraGecildigindeKonumlan { get; set; }

        public bool CariSonFiyatKdvDahil { get; set; }
    }
}
