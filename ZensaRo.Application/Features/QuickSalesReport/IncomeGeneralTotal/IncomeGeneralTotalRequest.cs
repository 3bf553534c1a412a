/*
 * Date range with optional times for the income general total, and its result: the total with the movement rows.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.QuickSalesReport.IncomeGeneralTotal;

public class IncomeGeneralTotalRequest : IRequest<Response<IncomeGeneralTotalResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class IncomeGeneralTotalResponse : MovementTotalResponse { }

public class IncomeGeneralTotalRequestValidator : DateTimeRangeValidator<IncomeGeneralTotalRequest> { }
