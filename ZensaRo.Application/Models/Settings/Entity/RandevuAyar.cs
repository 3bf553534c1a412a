namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds the appointment settings: default brand and Fis status as text, tax and decimal
    /// settings as text, and two nullable flags.
    /// </summary>
    public class RandevuAyar
    {
        public string? VarsayilanUrunMarkasi { get; set; }

        public string? VarsayilanFisDurumu { get; set; }

        public string? VarsayilanFisDurumuListesi { get; set; }

        public string? KdvOrani { get; set; }

        public string? Kdv { get; set; }

        public bool? StokFiyatDegisimiYapilmasin { get; set; }

        /// <summary>
        /// VarsayilanRandevuTarihi is a bool, not a date, so it can only switch a default on or
        /// off.
        /// </summary>
        public bool? VarsayilanRandevuTarihi { get; set; }

        public string? Ondalik { get; set; }

        public string? OndalikFiyat { get; set; }
    }
}
