/*
 * Hourly sales result: one item per hour 0–23 that had sales, holding that hour's summed invoice
 * totals.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.HourlySalesAnalysis
{
    public class HourlySalesAnalysisResponse
    {
        public List<HourlySalesAnalysisItemDto> Data { get; set; } = new();
    }

    public class HourlySalesAnalysisItemDto
    {
        public int Hour { get; set; }
        public decimal? Total { get; set; }
    }
}
