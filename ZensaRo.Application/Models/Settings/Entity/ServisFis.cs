namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Describes one service Fis entry. Like RandevuFis it has ID, Kod, Isim and Renk, and it adds
    /// a nullable SmsGonder flag.
    /// </summary>
    public class ServisFis
    {
        public int? ID { get; set; }

        public string? Kod { get; set; }

        public string? Isim { get; set; }

        public bool? SmsGonder { get; set; }

        public string? Renk { get; set; }
    }
}
