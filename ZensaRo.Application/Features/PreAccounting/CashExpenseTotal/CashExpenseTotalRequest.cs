/*
 * Kasa çıkış listesi: outgoing cash-register movements between two date strings, optionally bounded
 * by start and end times of day. Handled with CashIncomeTotal by CashIncomeTotalRequestHandler.
 */
using ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;

namespace ZensaRo.Application.Features.PreAccounting.CashExpenseTotal;

public class CashExpenseTotalRequest : IRequest<Response<CashExpenseTotalResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class CashExpenseTotalResponse
{
    public List<DayEndItemDto> Data { get; set; } = new();
}
