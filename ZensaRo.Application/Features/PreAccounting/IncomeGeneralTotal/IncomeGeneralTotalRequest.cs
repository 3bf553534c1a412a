/*
 * Date range with optional times for the income general total, and its result: the total with the movement rows.
 */
using ZensaRo.Application.Features.PreAccounting.Common;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using IncomeDetailItemDto = ZensaRo.Application.Features.PreAccounting.Common.IncomeDetailItemDto;

namespace ZensaRo.Application.Features.PreAccounting.IncomeGeneralTotal;

public class IncomeGeneralTotalRequest : IRequest<Response<IncomeGeneralTotalResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class IncomeGeneralTotalResponse
{
    public decimal Total { get; set; }
    public List<IncomeDetailItemDto> Items { get; set; } = new();
}

public class IncomeGeneralTotalRequestValidator : DateTimeRangeValidator<IncomeGeneralTotalRequest> { }
