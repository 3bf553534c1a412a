namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds the service module settings entirely as nullable text, even those that
    /// SatisFaturasiAyar types as bools, such as CariyeIslensin and StokHareketineIslensin.
    /// Comparing or copying them therefore needs parsing, and the accepted text values are not
    /// defined here.
    /// </summary>
    public class ServisAyar
    {
        public string? VarsayilanUrunMarkasi { get; set; }

        public string? VarsayilanFisDurumu { get; set; }

        public string? CariyeIslensin { get; set; }

        public string? StokHareketineIslensin { get; set; }

        public string? KdvOrani { get; set; }

        public string? Kdv { get; set; }

        public string? StokFiyatDegisimiYapilmasin { get; set; }

        public string? Ondalik { get; set; }

        public string? OndalikFiyat { get; set; }

        public string? OtomatikUrunBilgisiniCariKartaAktar { get; set; }

        public string? KalemEklemedenKayitYapilsin { get; set; }
    }
}
