namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Describes one appointment Fis entry by ID, Kod, Isim and Renk, all nullable; no format is
    /// fixed for Renk.
    /// </summary>
    public class RandevuFis
    {
        public int? ID { get; set; }
        public string? Kod { get; set; }
        public string? Isim { get; set; }
        public string? Renk { get; set; }
    }
}
