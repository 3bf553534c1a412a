namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds two restaurant settings: MasaYaziFontu as text and one nullable flag.
    /// </summary>
    public class RestaurantAyar
    {
        public string? MasaYaziFontu { get; set; }

        public bool? MutfagaYazdirdiktanSonraMasayaDon { get; set; }
    }
}
