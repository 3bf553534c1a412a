/*
 * Date range with optional times for the expense general total, and its result: the total with the movement rows.
 */
using ZensaRo.Application.Features.PreAccounting.Common;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using IncomeDetailItemDto = ZensaRo.Application.Features.PreAccounting.Common.IncomeDetailItemDto;

namespace ZensaRo.Application.Features.PreAccounting.ExpenseGeneralTotal;

public class ExpenseGeneralTotalRequest : IRequest<Response<ExpenseGeneralTotalResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class ExpenseGeneralTotalResponse
{
    public decimal Total { get; set; }
    public List<IncomeDetailItemDto> Items { get; set; } = new();
}

public class ExpenseGeneralTotalRequestValidator : DateTimeRangeValidator<ExpenseGeneralTotalRequest> { }
