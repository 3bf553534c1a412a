namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds one non-nullable flag, which reads false when unset, and four nullable text values,
    /// including BA, whose allowed values are not defined here.
    /// </summary>
    public class CariHareketAyar
    {
        public bool DevirHareketindeDuzeltmeYapilsin { get; set; }

        public string? VarsayilanIslemTuru { get; set; }

        public string? Ondalik { get; set; }

        public string? OndalikFiyat { get; set; }

        public string? BA { get; set; }
    }
}
