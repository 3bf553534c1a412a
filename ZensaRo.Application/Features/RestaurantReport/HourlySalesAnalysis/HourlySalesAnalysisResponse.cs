/*
 * Holds the hourly grid. Data has one row per hour that had sales, ordered by hour, and starts
 * empty rather than null.
 */
namespace ZensaRo.Application.Features.RestaurantReport.HourlySalesAnalysis;

/// <summary>
/// Hourly Sales Analysis response (GetHourlySalesAnalysis)
/// </summary>
public class HourlySalesAnalysisResponse
{
    /// <summary>Saatlik satış analizi detay satırları (Grid)</summary>
    public List<HourlySalesAnalysisItemDto> Data { get; set; } = new();
}

/// <summary>
/// Saatlik satış detay satırı: Hour, Total (Tutar)
/// </summary>
public class HourlySalesAnalysisItemDto
{
    public int Hour { get; set; }
    public decimal? Total { get; set; }
}
