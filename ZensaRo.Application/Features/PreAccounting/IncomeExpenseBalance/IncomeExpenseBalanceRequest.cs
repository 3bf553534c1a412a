/*
 * Ön muhasebe gelir-gider bakiye özeti: the same balances as the quick sales report, so the request
 * is handed on to it through MediatR with the caller's range.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using Q = ZensaRo.Application.Features.QuickSalesReport.IncomeExpenseBalance;

namespace ZensaRo.Application.Features.PreAccounting.IncomeExpenseBalance;

public class IncomeExpenseBalanceRequest : IRequest<Response<Q.IncomeExpenseBalanceResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class IncomeExpenseBalanceRequestValidator : DateTimeRangeValidator<IncomeExpenseBalanceRequest> { }

public class IncomeExpenseBalanceRequestHandler(ISender sender) : IRequestHandler<IncomeExpenseBalanceRequest, Response<Q.IncomeExpenseBalanceResponse>>
{
    public Task<Response<Q.IncomeExpenseBalanceResponse>> Handle(IncomeExpenseBalanceRequest r, CancellationToken cancellationToken)
        => sender.Send(new Q.IncomeExpenseBalanceRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, cancellationToken);
}
