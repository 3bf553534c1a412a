/*
 * Holds the quantity analysis result as stock name and total pairs; Data starts as an empty list,
 * so callers get an empty list rather than null when no rows are added.
 */
using System.Collections.Generic;

namespace ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByQuantity
{
    /// <summary>
    /// Genel Satış Analizi / Miktar veri döndürme
    /// </summary>
    public class GeneralSalesAnalysisByQuantityResponse
    {
        public List<GeneralSalesAnalysisByQuantityItemDto> Data { get; set; } = new();
    }

    public class GeneralSalesAnalysisByQuantityItemDto
    {
        public string? StockName { get; set; }
        public decimal? Total { get; set; }
    }
}
