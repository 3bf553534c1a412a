namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Every setting here is nullable text, including KumuleEt and StokFiyatDegisimiYapilmasin,
    /// which other settings classes type as bools, so values must be parsed before comparing or
    /// mapping.
    /// </summary>
    public class DepoAyar
    {
        public string? Ondalik { get; set; }

        public string? StokFiyatDegisimiYapilmasin { get; set; }

        public string? KdvOrani { get; set; }

        public string? Kdv { get; set; }

        public string? KumuleEt { get; set; }

        public string? ListeYaziFontu { get; set; }

        public string? OndalikFiyat { get; set; }
    }
}
