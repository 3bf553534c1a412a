/*
 * Expense-cash result: a decimal Total and an item list initialised empty, not null.
 */
using ZensaRo.Application.Features.PreAccounting.Common;

namespace ZensaRo.Application.Features.PreAccounting.ExpenseCashTotal;

public class ExpenseCashTotalResponse
{
    public decimal Total { get; set; }

    public List<IncomeDetailItemDto> Items { get; set; } = [];
}
