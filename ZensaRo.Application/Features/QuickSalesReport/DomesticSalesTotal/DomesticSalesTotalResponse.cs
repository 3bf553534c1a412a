/*
 * Result payload: Data holds one subtotal per day, Items one row per invoice, and Total their
 * grand sum; both lists start empty.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.QuickSalesReport.DomesticSalesTotal
{
    public class DomesticSalesTotalResponse
    {
        public List<DayEndReportItemDto> Data { get; set; } = new();
        public decimal Total { get; set; }
        public List<IncomeDetailItemDto> Items { get; set; } = new();
    }
}
