/*
 * Gelir-Gider bakiye özeti: sends the six income and expense total requests through MediatR with
 * the caller's range, one after another; the first failure is returned as it is. Each balance is
 * income minus expense of one channel (cash, card, EFT/transfer), TotalBakiye their sum.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Features.QuickSalesReport.ExpenseCashTotal;
using ZensaRo.Application.Features.QuickSalesReport.ExpenseCreditCard;
using ZensaRo.Application.Features.QuickSalesReport.ExpenseEftTransfer;
using ZensaRo.Application.Features.QuickSalesReport.IncomeCashTotal;
using ZensaRo.Application.Features.QuickSalesReport.IncomeEftTransfer;
using ZensaRo.Application.Features.QuickSalesReport.IncomePos;

namespace ZensaRo.Application.Features.QuickSalesReport.IncomeExpenseBalance;

/// <summary>
/// The range is copied field by field into each of the six sub-requests. Their handlers parse it
/// again, so an invalid range shows up as the first sub-request's failure.
/// </summary>
public class IncomeExpenseBalanceRequest : IRequest<Response<IncomeExpenseBalanceResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

/// <summary>
/// A sub-total whose Data is null counts as 0. A balance goes negative when expense exceeds income
/// in that channel.
/// </summary>
public class IncomeExpenseBalanceResponse
{
    public decimal TotalBakiye { get; set; }
    public decimal NakitBakiyesi { get; set; }
    public decimal KartBakiyesi { get; set; }
    public decimal EftHavaleBakiyesi { get; set; }
}

public class IncomeExpenseBalanceRequestValidator : DateTimeRangeValidator<IncomeExpenseBalanceRequest> { }

/// <summary>
/// Reads no data itself; every figure comes from another handler through ISender.
/// </summary>
public class IncomeExpenseBalanceRequestHandler(ISender sender) : IRequestHandler<IncomeExpenseBalanceRequest, Response<IncomeExpenseBalanceResponse>>
{
    public async Task<Response<IncomeExpenseBalanceResponse>> Handle(IncomeExpenseBalanceRequest r, CancellationToken cancellationToken)
    {
        // Null means no failure yet. After a sub-request fails it holds that request's errors, and
        // it also stops any further sends.
        List<string>? errors = null;
        // Shared by the six calls. It sends q and returns total(Data), or 0 when sending is
        // skipped, the response failed or Data is null.
        async Task<decimal> Total<T>(IRequest<Response<T>> q, Func<T, decimal> total)
        {
            // Once a request has failed, the remaining ones are never sent. The 0 they return is
            // never used, because the failure is returned afterwards.
            if (errors != null) return 0m;
            var res = await sender.Send(q, cancellationToken);
            // A failure with null Errors still sets errors, to an empty list, so the failure is
            // kept. The resulting Fail then carries no messages.
            if (!res.Success) { errors = res.Errors ?? new(); return 0m; }
            return res.Data is null ? 0m : total(res.Data);
        }
        // The order of these awaits is the order the requests go out, and the first failure in it
        // wins. For example, if ExpenseCashTotal fails, IncomePos and everything after it is not
        // sent.
        var incomeCash = await Total(new IncomeCashTotalRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, x => x.Total);
        var expenseCash = await Total(new ExpenseCashTotalRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, x => x.Total);
        var incomePos = await Total(new IncomePosRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, x => x.Total);
        var expenseCard = await Total(new ExpenseCreditCardRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, x => x.Total);
        var incomeEft = await Total(new IncomeEftTransferRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, x => x.Total);
        var expenseEft = await Total(new ExpenseEftTransferRequest { StartDate = r.StartDate, EndDate = r.EndDate, StartTime = r.StartTime, EndTime = r.EndTime }, x => x.Total);
        // Checked once, after all six awaits; partial totals are never returned.
        if (errors != null) return Response<IncomeExpenseBalanceResponse>.Fail(errors);
        // Example: cash 500 in and 120 out, POS 300 in and card 50 out, EFT 200 in and 80 out.
        // This gives NakitBakiyesi 380, KartBakiyesi 250, EftHavaleBakiyesi 120, and TotalBakiye
        // 750, the sum of the three.
        return Response<IncomeExpenseBalanceResponse>.SuccessResult(new IncomeExpenseBalanceResponse
        {
            NakitBakiyesi = incomeCash - expenseCash,
            KartBakiyesi = incomePos - expenseCard,
            EftHavaleBakiyesi = incomeEft - expenseEft,
            TotalBakiye = incomeCash + incomePos + incomeEft - expenseCash - expenseCard - expenseEft
        });
    }
}
