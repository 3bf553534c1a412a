/*
 * Holds invoice-entry settings as a flat set of flags and strings with no logic of its own.
 * Callers set and read it only through its members. Several properties wrap private fields with
 * pass-through accessors, so reading or writing the property is the same as touching the field.
 * Every value starts as false, 0 or null until something assigns it.
 */
namespace ZensaRo.Application.Models.Parameter.Entity
{
    public class FaturaParametre
    {
        #region Değişkenler
        /// <summary>
        /// Backing fields for the pass-through properties below. The accessors add no check or
        /// conversion, so any int, and any string including null, is stored exactly as given.
        /// </summary>
        private bool _StokFiyatDegisimiYapilmasin;
        private bool _TekrarlananStokGirisiYapilmasin;
        private bool _CariyeIslensin;
        private bool _StokHareketineIslensin;
        private int _KdvOrani;
        private string _Kdv;
        private string _VarsayilanCari;
        /// <summary>
        /// Unlike every other member here, this is a public field rather than a property. Tools
        /// that bind or serialize only properties will not see it unless they are set up to include
        /// fields.
        /// </summary>
        public string VarsayilanDovizKuru;
        #endregion
        #region Metodlar
        public bool KumuleEt { get; set; }
        public bool StokFiyatDegisimiYapilmasin { get => _StokFiyatDegisimiYapilmasin; set { _StokFiyatDegisimiYapilmasin = value; } }
        public bool CariyeIslensin { get => _CariyeIslensin; set { _CariyeIslensin = value; } }
        public bool StokHareketineIslensin { get => _StokHareketineIslensin; set { _StokHareketineIslensin = value; } }
        public int KdvOrani { get => _KdvOrani; set { _KdvOrani = value; } }
        public string Kdv { get => _Kdv; set { _Kdv = value; } }
        public string VarsayilanCari { get => _VarsayilanCari; set { _VarsayilanCari = value; } }
        public string GrupKod1 { get; set; }
        public string GrupKod2 { get; set; }
        public string HizliSatisKonumlan { get; set; }

        /// <summary>
        /// Not every option here is a bool. AlisFiyatiniGuncelle, HatirlatilacakSure,
        /// HatirlatilacakKullanicilar and the Konumlan entries are strings, so the code that writes
        /// them decides which values they may hold.
        /// </summary>
        public string AlisFiyatiniGuncelle { get; set; }
        public bool OtomatikSatisFiyatiOlusturma { get; set; }
        public string AltSatiraGecildigindeKonumlan { get; set; }
        public bool FaturalandirilanSiparisKitlenmesin { get; set; }
        public bool MiktarSifirGecilmesin { get; set; }
        public string HatirlatilacakKullanicilar { get; set; }
        public string HatirlatilacakSure { get; set; }
        public bool TutarUzerindenBirimFiyatHesaplamayiKullan { get; set; }
        public bool SatirdaHizliAramaKullan { get; set; }
        public bool AramaStokkodu { get; set; }
        public bool AramaStokIsim { get; set; }
        public bool AramaBarkod { get; set; }
        public bool AramaBakiye { get; set; }
        public bool GonderilmisEBelgeDuzenlemeYapilsin { get; set; }
        public bool KalemEklemedenKayitYapilsin { get; set; }
        public bool CariSonFiyatKdvDahil { get; set; }
        #endregion

    }
}
