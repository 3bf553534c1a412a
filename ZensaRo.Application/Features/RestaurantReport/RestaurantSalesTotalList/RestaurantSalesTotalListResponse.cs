/*
 * Shapes the sales total result: one total plus one item per matching invoice, filled by the
 * handler's projection.
 */
using System;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.RestaurantReport.RestaurantSalesTotalList
{
    public class RestaurantSalesTotalListResponse
    {
        public decimal? Total { get; set; } // Sum(GenelToplam)
        /// <summary>
        /// Defaults to an empty list, which is what comes back when no invoice matches.
        /// </summary>
        public List<RestaurantSalesTotalListItemDto> Data { get; set; } = new();
    }

    public class RestaurantSalesTotalListItemDto
    {
        /// <summary>
        /// The handler always sets this to an empty string.
        /// </summary>
        public string? CaseName { get; set; }

        // FaturaTipi = MovementType olarak eşleyelim
        public string? MovementType { get; set; }

        // Tarih
        public DateTime? TransactionDate { get; set; }

        public string? DocumentNo { get; set; }
        public string? Description { get; set; }

        public decimal? Amount { get; set; }
    }
}
