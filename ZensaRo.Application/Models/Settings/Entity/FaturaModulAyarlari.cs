/*
 * Flattens the settings of five document kinds into one object. Each property name starts with a
 * kind prefix (AlisFaturasi, SatisIrsaliyesi, AlisIrsaliyesi, AlinanSiparis, VerilenSiparis)
 * followed by the setting. SatisFaturasi has no prefix here; its settings live in
 * SatisFaturasiAyar under unprefixed, mostly non-nullable names. Not every setting exists for
 * every kind, so code that handles the kinds generically must check which properties exist.
 */
namespace ZensaRo.Application.Models.Settings.Entity
{
    public class FaturaModulAyarlari
    {
        /// <summary>
        /// Each full group repeats one setting for the five kinds in the same order, so adding a
        /// kind means adding a property to every full group.
        /// </summary>
        public bool? AlisFaturasi_StokFiyatDegisimiYapilmasin { get; set; }
        public bool? SatisIrsaliyesi_StokFiyatDegisimiYapilmasin { get; set; }
        public bool? AlisIrsaliyesi_StokFiyatDegisimiYapilmasin { get; set; }
        public bool? AlinanSiparis_StokFiyatDegisimiYapilmasin { get; set; }
        public bool? VerilenSiparis_StokFiyatDegisimiYapilmasin { get; set; }

        /// <summary>
        /// Rate and tax settings are text, not numbers; parse them and handle null or non-numeric
        /// values before use.
        /// </summary>
        public string? AlisFaturasi_KdvOrani { get; set; }
        public string? SatisIrsaliyesi_KdvOrani { get; set; }
        public string? AlisIrsaliyesi_KdvOrani { get; set; }
        public string? AlinanSiparis_KdvOrani { get; set; }
        public string? VerilenSiparis_KdvOrani { get; set; }

        public string? AlisFaturasi_Kdv { get; set; }
        public string? SatisIrsaliyesi_Kdv { get; set; }
        public string? AlisIrsaliyesi_Kdv { get; set; }
        public string? AlinanSiparis_Kdv { get; set; }
        public string? VerilenSiparis_Kdv { get; set; }

        public string? AlisFaturasi_Ondalik { get; set; }
        public string? SatisIrsaliyesi_Ondalik { get; set; }
        public string? AlisIrsaliyesi_Ondalik { get; set; }
        public string? AlinanSiparis_Ondalik { get; set; }
        public string? VerilenSiparis_Ondalik { get; set; }

        /// <summary>
        /// The EBelge flag exists only for SatisIrsaliyesi and AlinanSiparis.
        /// </summary>
        public bool? SatisIrsaliyesi_EBelge { get; set; }
        public bool? AlinanSiparis_EBelge { get; set; }

        public string? AlisFaturasi_OndalikFiyat { get; set; }
        public string? SatisIrsaliyesi_OndalikFiyat { get; set; }
        public string? AlisIrsaliyesi_OndalikFiyat { get; set; }
        public string? AlinanSiparis_OndalikFiyat { get; set; }
        public string? VerilenSiparis_OndalikFiyat { get; set; }

        /// <summary>
        /// The Masraf settings have no per-kind variants, and they cover a quantity value as well
        /// as a price value.
        /// </summary>
        public string? Masraf_OndalikFiyat { get; set; }
        public string? Masraf_OndalikMiktar { get; set; }

        public string? AlisFaturasi_GenelToplamOndalik { get; set; }
        public string? SatisIrsaliyesi_GenelToplamOndalik { get; set; }
        public string? AlisIrsaliyesi_GenelToplamOndalik { get; set; }
        public string? AlinanSiparis_GenelToplamOndalik { get; set; }
        public string? VerilenSiparis_GenelToplamOndalik { get; set; }

        /// <summary>
        /// These flags are nullable: null is distinct from false, so the reader must apply any
        /// default.
        /// </summary>
        public bool? AlisFaturasi_CariIslensin { get; set; }
        public bool? SatisIrsaliyesi_CariIslensin { get; set; }
        public bool? AlisIrsaliyesi_CariIslensin { get; set; }
        public bool? AlinanSiparis_CariIslensin { get; set; }
        public bool? VerilenSiparis_CariIslensin { get; set; }

        public bool? AlisFaturasi_StokHareketIslensin { get; set; }
        public bool? SatisIrsaliyesi_StokHareketIslensin { get; set; }
        public bool? AlisIrsaliyesi_StokHareketIslensin { get; set; }
        public bool? AlinanSiparis_StokHareketIslensin { get; set; }
        public bool? VerilenSiparis_StokHareketIslensin { get; set; }

        /// <summary>
        /// Only AlinanSiparis has this flag.
        /// </summary>
        public bool? AlinanSiparis_FaturalananSiparisKilitlenmesin { get; set; }

        /// <summary>
        /// The default Cari exists only for SatisIrsaliyesi, and the list font only for
        /// SatisIrsaliyesi and AlinanSiparis.
        /// </summary>
        public string? SatisIrsaliyesi_VarsayilanCari { get; set; }
        public string? SatisIrsaliyesi_ListeYaziFontu { get; set; }
        public string? AlinanSiparis_ListeYaziFontu { get; set; }

        public bool? AlisFaturasi_KumuleEt { get; set; }
        public bool? SatisIrsaliyesi_KumuleEt { get; set; }
        public bool? AlisIrsaliyesi_KumuleEt { get; set; }
        public bool? AlinanSiparis_KumuleEt { get; set; }
        public bool? VerilenSiparis_KumuleEt { get; set; }

        /// <summary>
        /// Two group-code settings exist, and only for the two Siparis kinds.
        /// </summary>
        public string? AlinanSiparis_GrupKod1 { get; set; }
        public string? AlinanSiparis_GrupKod2 { get; set; }
        public string? VerilenSiparis_GrupKod1 { get; set; }
        public string? VerilenSiparis_GrupKod2 { get; set; }

        /// <summary>
        /// AlisFiyatiniGuncelle is text while OtoSatisFiyatiOlustur is a bool. AltSatiraGecKonumlan
        /// is the AlisFaturasi counterpart of the values in AltSatiraGecildigindeAyar.
        /// </summary>
        public string? AlisFaturasi_AlisFiyatiniGuncelle { get; set; }
        public bool? AlisFaturasi_OtoSatisFiyatiOlustur { get; set; }
        public string? AlisFaturasi_AltSatiraGecKonumlan { get; set; }

        /// <summary>
        /// MasrafFaturasi_Kdv uses a different prefix from the Masraf settings above.
        /// </summary>
        public string? MasrafFaturasi_Kdv { get; set; }

        /// <summary>
        /// This setting and the search flags below exist only for AlisFaturasi. SatisFaturasiAyar
        /// has matching non-nullable settings: TutarUzerindenBirimFiyatHesaplamayiKullan,
        /// SatirdaHizliAramaKullan and the four Arama flags.
        /// </summary>
        public bool? AlisFaturasi_TutarUzerindenBirimFiyatHesapla { get; set; }

        public bool? AlisFaturasi_HizliArama { get; set; }
        public bool? AlisFaturasi_StokIsmiAra { get; set; }
        public bool? AlisFaturasi_StokKoduAra { get; set; }
        public bool? AlisFaturasi_BarkodAra { get; set; }
        public bool? AlisFaturasi_BakiyeAra { get; set; }

        /// <summary>
        /// This group covers all five kinds again.
        /// </summary>
        public bool? AlisFaturasi_CariSonFiyatKdvDahil { get; set; }
        public bool? SatisIrsaliyesi_CariSonFiyatKdvDahil { get; set; }
        public bool? AlisIrsaliyesi_CariSonFiyatKdvDahil { get; set; }
        public bool? AlinanSiparis_CariSonFiyatKdvDahil { get; set; }
        public bool? VerilenSiparis_CariSonFiyatKdvDahil { get; set; }
    }
}
