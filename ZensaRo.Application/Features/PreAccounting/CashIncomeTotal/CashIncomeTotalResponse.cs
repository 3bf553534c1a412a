/*
 * Incoming cash-register movements of the requested window, one row each.
 */
using ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;

namespace ZensaRo.Application.Features.PreAccounting.CashIncomeTotal;

public class CashIncomeTotalResponse
{
    public List<DayEndItemDto> Data { get; set; } = new();
}
