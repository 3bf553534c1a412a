namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Carries one daily rate record for DovizTipi: four decimal rates plus KayitTarihi. Unset
    /// decimals read 0 and an unset date reads DateTime.MinValue.
    /// </summary>
    public class GunlukDovizAyarDto
    {
        public int ID { get; set; }

        public string DovizTipi { get; set; }

        public decimal Alis { get; set; }

        public decimal Satis { get; set; }

        public decimal EfektifAlis { get; set; }

        public decimal EfektifSatis { get; set; }

        public DateTime KayitTarihi { get; set; }
    }
}
