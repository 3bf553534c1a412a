namespace ZensaRo.Application.Models.Stock.Dtos
{
    /// <summary>
    /// İstisna Kodları Response Modeli
    /// </summary>
    public class ExemptionCodeDto
    {
        /// <summary>
        /// İstisna Kodu ID'si
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// İstisna Kodu
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// İstisna Kodu Adı
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// İstisna Kodu Grubu
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// İstisna Oranı
        /// </summary>
        public string Rate { get; set; }
    }
}
