/*
 * Computes cash, card and transfer balances plus an overall balance for one period. It sends six
 * list requests through MediatR, one income report and one expense report for each payment
 * channel, each carrying the caller's date and time filters. The requests run one after another,
 * and the first failure returns that child's errors at once, so no partial balances are produced.
 * Only each child's Total is used; its detail rows are discarded.
 */
using ZensaRo.Application.Features.RestaurantReport.CashIncomeList;
using ZensaRo.Application.Features.RestaurantReport.CashExpenseList;
using ZensaRo.Application.Features.RestaurantReport.IncomePosList;
using ZensaRo.Application.Features.RestaurantReport.ExpenseCreditCardList;
using ZensaRo.Application.Features.RestaurantReport.IncomeEftTransferList;
using ZensaRo.Application.Features.RestaurantReport.ExpenseEftTransferList;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.IncomeExpenseBalance;

public class IncomeExpenseBalanceRequestHandler : IRequestHandler<IncomeExpenseBalanceRequest, Response<IncomeExpenseBalanceResponse>>
{
    /// <summary>
    /// All data comes through this sender and the handler never touches the database, so each child
    /// report's own date parsing and filters decide the totals.
    /// </summary>
    private readonly ISender _sender;

    public IncomeExpenseBalanceRequestHandler(ISender sender)
    {
        _sender = sender;
    }

    /// <summary>
    /// The six child requests differ only in type, and each gets the same four filter values.
    /// </summary>
    public async Task<Response<IncomeExpenseBalanceResponse>> Handle(IncomeExpenseBalanceRequest request, CancellationToken cancellationToken)
    {
        // Build child requests with same filters
        var incomeCashReq = new CashIncomeListRequest
        {
            StartDate = request.StartDate,
            EndDate = request.EndDate,
            StartTime = request.StartTime,
            EndTime = request.EndTime
        };
        var expenseCashReq = new CashExpenseListRequest
        {
            StartDate = request.StartDate,
            EndDate = request.EndDate,
            StartTime = request.StartTime,
            EndTime = request.EndTime
        };
        var incomePosReq = new IncomePosListRequest
        {
            StartDate = request.StartDate,
            EndDate = request.EndDate,
            StartTime = request.StartTime,
            EndTime = request.EndTime
        };
        var expenseCardReq = new ExpenseCreditCardListRequest
        {
            StartDate = request.StartDate,
            EndDate = request.EndDate,
            StartTime = request.StartTime,
            EndTime = request.EndTime
        };
        var incomeEftReq = new IncomeEftTransferListRequest
        {
            StartDate = request.StartDate,
            EndDate = request.EndDate,
            StartTime = request.StartTime,
            EndTime = request.EndTime
        };
        var expenseEftReq = new ExpenseEftTransferListRequest
        {
            StartDate = request.StartDate,
            EndDate = request.EndDate,
            StartTime = request.StartTime,
            EndTime = request.EndTime
        };

        // Fetch totals sequentially
        var incomeCashRes = await _sender.Send(incomeCashReq, cancellationToken);
        // A failed child with a null error list becomes an empty list, so the caller still gets a
        // failure, and the remaining requests are not sent.
        if (!incomeCashRes.Success) return Response<IncomeExpenseBalanceResponse>.Fail(incomeCashRes.Errors ?? new());

        var expenseCashRes = await _sender.Send(expenseCashReq, cancellationToken);
        if (!expenseCashRes.Success) return Response<IncomeExpenseBalanceResponse>.Fail(expenseCashRes.Errors ?? new());

        var incomePosRes = await _sender.Send(incomePosReq, cancellationToken);
        if (!incomePosRes.Success) return Response<IncomeExpenseBalanceResponse>.Fail(incomePosRes.Errors ?? new());

        var expenseCardRes = await _sender.Send(expenseCardReq, cancellationToken);
        if (!expenseCardRes.Success) return Response<IncomeExpenseBalanceResponse>.Fail(expenseCardRes.Errors ?? new());

        var incomeEftRes = await _sender.Send(incomeEftReq, cancellationToken);
        if (!incomeEftRes.Success) return Response<IncomeExpenseBalanceResponse>.Fail(incomeEftRes.Errors ?? new());

        var expenseEftRes = await _sender.Send(expenseEftReq, cancellationToken);
        if (!expenseEftRes.Success) return Response<IncomeExpenseBalanceResponse>.Fail(expenseEftRes.Errors ?? new());

        // A missing Data object or a null Total counts as zero, so an empty period yields zero
        // balances.
        var incomeCashTotal = incomeCashRes.Data?.Total ?? 0m;
        var expenseCashTotal = expenseCashRes.Data?.Total ?? 0m;
        var incomePosTotal = incomePosRes.Data?.Total ?? 0m;
        var expenseCardTotal = expenseCardRes.Data?.Total ?? 0m;
        var incomeEftTotal = incomeEftRes.Data?.Total ?? 0m;
        var expenseEftTotal = expenseEftRes.Data?.Total ?? 0m;

        // Each channel balance is income minus expense. For example, cash 1000 in and 300 out
        // gives 700, card 500 in and 200 out gives 300, and transfers 0 in and 100 out gives -100.
        var response = new IncomeExpenseBalanceResponse
        {
            NakitBakiyesi = incomeCashTotal - expenseCashTotal,
            KartBakiyesi = incomePosTotal - expenseCardTotal,
            EftHavaleBakiyesi = incomeEftTotal - expenseEftTotal,
            TotalBakiye = (incomeCashTotal + incomePosTotal + incomeEftTotal)
                          - (expenseCashTotal + expenseCardTotal + expenseEftTotal)
        };

        // TotalBakiye equals the sum of the three channel balances, 900 in the example above, and
        // can be negative.
        return Response<IncomeExpenseBalanceResponse>.SuccessResult(response);
    }
}
