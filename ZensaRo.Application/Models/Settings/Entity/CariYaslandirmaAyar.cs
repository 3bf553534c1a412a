namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// All three settings are non-nullable: an unset amount or day count reads 0 and the flag reads
    /// false.
    /// </summary>
    public class CariYaslandirmaAyar
    {
        public decimal CariYaslandirmaUstSinirTutari { get; set; }

        public int CariYaslandirmaMaxVadeTarihi { get; set; }

        public bool CariYaslandirmayaGoreSatisKapat { get; set; }
    }
}
