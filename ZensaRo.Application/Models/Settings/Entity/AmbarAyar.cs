/*
 * Holds two parallel sets of the same ten settings, one with the AG_ prefix and one with AC_.
 * Adding a setting to one set needs its twin in the other to keep them aligned.
 */
namespace ZensaRo.Application.Models.Settings.Entity
{
    public class AmbarAyar
    {
        /// <summary>
        /// DepoAyar holds similar settings but types KumuleEt and StokFiyatDegisimiYapilmasin as
        /// strings, so mapping between the two classes needs a conversion.
        /// </summary>
        public bool? AG_KumuleEt { get; set; }

        public bool? AG_StokFiyatDegisimiYapilmasin { get; set; }

        /// <summary>
        /// Rates and decimal settings are stored as text, so consumers must parse them and handle
        /// null or non-numeric values. The on/off settings are nullable bools, where null means
        /// unset.
        /// </summary>
        public string? AG_KdvOrani { get; set; }

        public string? AG_Kdv { get; set; }

        public string? AG_Ondalik { get; set; }

        public string? AG_OndalikFiyat { get; set; }

        public string? AG_GenelToplamOndalik { get; set; }

        public bool? AG_StokHareketineIslensin { get; set; }

        public string? AG_VarsayilanCari { get; set; }

        public string? AG_ListeYaziFontu { get; set; }

        public bool? AC_KumuleEt { get; set; }

        public bool? AC_StokFiyatDegisimiYapilmasin { get; set; }

        public string? AC_KdvOrani { get; set; }

        public string? AC_Kdv { get; set; }

        public string? AC_Ondalik { get; set; }

        public string? AC_OndalikFiyat { get; set; }

        public string? AC_GenelToplamOndalik { get; set; }

        public bool? AC_StokHareketineIslensin { get; set; }

        public string? AC_VarsayilanCari { get; set; }

        public string? AC_ListeYaziFontu { get; set; }
    }
}
