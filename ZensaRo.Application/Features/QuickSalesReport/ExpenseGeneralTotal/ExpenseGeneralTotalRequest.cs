/*
 * Date range with optional times for the expense general total, and its result: the total with the movement rows.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.QuickSalesReport.ExpenseGeneralTotal;

public class ExpenseGeneralTotalRequest : IRequest<Response<ExpenseGeneralTotalResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class ExpenseGeneralTotalResponse : MovementTotalResponse { }

public class ExpenseGeneralTotalRequestValidator : DateTimeRangeValidator<ExpenseGeneralTotalRequest> { }
