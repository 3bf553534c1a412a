/*
 * Daily chart result: one item per day with matching rows, holding that day at midnight and its
 * summed total.
 */
namespace ZensaRo.Application.Features.RestaurantReport.DailySalesChart
{
    public class DailySalesChartResponse
    {
        public List<DailySalesChartItemDto> Data { get; set; } = new();
    }

    public class DailySalesChartItemDto
    {
        public DateTime? RecordDate { get; set; }
        public decimal? Total { get; set; }
    }
}
