/*
 * Copies the movement rows of the shared income/expense queries (QuickSalesReport.Common) into
 * this module's IncomeDetailItemDto.
 */
using Q = ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.PreAccounting.Common;

public static class MovementTotals
{
    public static List<IncomeDetailItemDto> Items(Q.MovementTotalResponse r) => r.Items.Select(i => new IncomeDetailItemDto
    {
        CashRegisterName = i.CashRegisterName,
        MovementType = i.MovementType,
        TransactionDate = i.TransactionDate,
        DocumentNo = i.DocumentNo,
        Description = i.Description,
        Amount = i.Amount
    }).ToList();
}
