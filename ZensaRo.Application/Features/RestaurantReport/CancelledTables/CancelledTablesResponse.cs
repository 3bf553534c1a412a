using System;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.RestaurantReport.CancelledTables
{
    /// <summary>
    /// İptal edilmiş paket olmayan masalar raporu yanıt modeli
    /// </summary>
    public class CancelledTablesResponse
    {
        /// <summary>
        /// İptal edilmiş masa kayıtları listesi
        /// </summary>
        public List<CancelledTablesItemDto> Data { get; set; } = new List<CancelledTablesItemDto>();

        /// <summary>
        /// Toplam kayıt sayısı
        /// </summary>
        public int TotalCount { get; set; }

        /// <summary>
        /// Toplam tutar (tüm kayıtların tutarları toplamı)
        /// </summary>
        public decimal TotalAmount { get; set; }
    }

    /// <summary>
    /// İptal edilmiş masa kaydı (RestaurantAdisyonUst)
    /// </summary>
    public class CancelledTablesItemDto
    {
        /// <summary>
        /// Masa adı
        /// </summary>
        public string? TableName { get; set; }

        /// <summary>
        /// Müşteri adı
        /// </summary>
        public string? CustomerName { get; set; }

        /// <summary>
        /// Tutar
        /// </summary>
        public decimal? Amount { get; set; }

        /// <summary>
        /// Açılış tarihi
        /// </summary>
        public DateTime? OpenDate { get; set; }

        /// <summary>
        /// Kapanış tarihi
        /// </summary>
        public DateTime? CloseDate { get; set; }

        /// <summary>
        /// Açıklama
        /// </summary>
        public string? Description { get; set; }
    }
}
