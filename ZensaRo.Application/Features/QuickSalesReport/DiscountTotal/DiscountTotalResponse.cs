/*
 * Holds the discount report: the grand Total, one Data entry per day and one Items entry per
 * invoice.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.QuickSalesReport.DiscountTotal;

public class DiscountTotalResponse
{
    public decimal Total { get; set; }
    public List<DayEndReportItemDto> Data { get; set; } = new();
    public List<IncomeDetailItemDto> Items { get; set; } = new();
}
