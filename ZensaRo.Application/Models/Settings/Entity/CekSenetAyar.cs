namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds two nullable text settings, Ondalik and OndalikFiyat, named as in the other module
    /// settings.
    /// </summary>
    public class CekSenetAyar
    {
        public string? Ondalik { get; set; }

        public string? OndalikFiyat { get; set; }
    }
}
