/*
 * Shapes the list report's reply, where Total is the sum over every matching invoice and Data
 * holds one row per invoice.
 */
using System;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.RestaurantReport.DomesticSalesTotalList
{
    /// <summary>
    /// Yurt İçi Satış Toplam listesi response (data tablosundaki kolonlar).
    /// Total = filtreye uyan kayıtların GenelToplam toplamı.
    /// </summary>
    public class DomesticSalesTotalListResponse
    {
        /// <summary>Tüm filtre kayıtlarının GenelToplam toplamı.</summary>
        public decimal? Total { get; set; }

        /// <summary>
        /// Starts empty, so a reply with no matches still carries an empty list rather than null.
        /// </summary>
        public List<DomesticSalesTotalListItemDto> Data { get; set; } = new();
    }

    /// <summary>
    /// Tablo satırı: Hesap Adı, Hareket Türü, Tarihi, Numarası, Açıklaması, Tutar.
    /// </summary>
    public class DomesticSalesTotalListItemDto
    {
        /// <summary>
        /// Filled from CariIsim by the handler, the same source as Description.
        /// </summary>
        public string? CaseName { get; set; }
        public string? MovementType { get; set; } // Hareket Türü (mesela FaturaTipi)
        public DateTime? TransactionDate { get; set; }
        public string? DocumentNo { get; set; }
        public string? Description { get; set; }
        public decimal? Amount { get; set; }
    }
}
