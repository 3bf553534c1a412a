/*
 * Chart result: one item per day that has records, dated at midnight and listed in date order.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.DailySalesChart;

public class DailySalesChartResponse
{
    public List<DailySalesChartItemDto> Data { get; set; } = [];
}

public class DailySalesChartItemDto
{
    public DateTime? RecordDate { get; set; }
    public decimal? Total { get; set; }
    public decimal? ReturnTotal { get; set; }
}
