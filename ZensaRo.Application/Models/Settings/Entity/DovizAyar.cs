namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds one text currency-rate setting per document kind, plus one nullable SabitKurKullan
    /// flag that applies across them. The matching Satis invoice setting is
    /// SatisFaturasiAyar.DovizKuru.
    /// </summary>
    public class DovizAyar
    {
        public string? AlisFaturasiDovizKuru { get; set; }

        public string? AlisIrsaliyesiDovizKuru { get; set; }

        public string? SatisIrsaliyesiDovizKuru { get; set; }

        public string? AlinanSiparisDovizKuru { get; set; }

        public string? VerilenSiparisDovizKuru { get; set; }

        public string? TalepDovizKuru { get; set; }

        public string? TeklifDovizKuru { get; set; }

        public bool? SabitKurKullan { get; set; }
    }
}
