/*
 * Holds one nullable text setting for each of four document kinds. The AlisFaturasi counterpart is
 * AlisFaturasi_AltSatiraGecKonumlan, and SatisFaturasiAyar has AltSatiraGecildigindeKonumlan.
 */
namespace ZensaRo.Application.Models.Settings.Entity
{
    public class AltSatiraGecildigindeAyar
    {
        public string? AlinanSiparis { get; set; }

        public string? VerilenSiparis { get; set; }

        public string? AlisIrsaliyesi { get; set; }

        public string? SatisIrsaliyesi { get; set; }
    }
}
