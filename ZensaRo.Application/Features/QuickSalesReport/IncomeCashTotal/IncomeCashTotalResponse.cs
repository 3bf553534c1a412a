/*
 * Result of an income cash report: a decimal total with its detail items, whose list starts empty.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.QuickSalesReport.IncomeCashTotal;

public class IncomeCashTotalResponse
{
    public decimal Total { get; set; }

    public List<IncomeDetailItemDto> Items { get; set; } = new();
}
