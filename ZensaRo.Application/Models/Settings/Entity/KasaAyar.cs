namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds the Kasa settings as nullable text, including DevirHareketlerindeDuzeltmeYapilsin,
    /// whose CariHareketAyar counterpart is a bool. Kasa and KasaHareketi each have their own
    /// Ondalik pair.
    /// </summary>
    public class KasaAyar
    {
        public string? DevirHareketlerindeDuzeltmeYapilsin { get; set; }

        public string? KasaHareketiOndalik { get; set; }

        public string? KasaHareketiOndalikFiyat { get; set; }

        public string? VarsayilanKasa { get; set; }

        public string? KasaOndalik { get; set; }

        public string? KasaOndalikFiyat { get; set; }
    }
}
