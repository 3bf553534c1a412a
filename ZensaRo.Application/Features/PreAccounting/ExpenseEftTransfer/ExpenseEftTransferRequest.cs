/*
 * Gider EFT/Havale: outgoing bank movements (BankaHareketleri, GC 'C') other than Pos, with their total.
 */
using ZensaRo.Application.Features.PreAccounting.Common;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;
using IncomeDetailItemDto = ZensaRo.Application.Features.PreAccounting.Common.IncomeDetailItemDto;

namespace ZensaRo.Application.Features.PreAccounting.ExpenseEftTransfer;

/// <summary>
/// StartDate and EndDate default to empty strings, and StartTime and EndTime are optional. Through
/// IDateTimeRangeRequest these fields reach RunAsync and the shared validator.
/// </summary>
public class ExpenseEftTransferRequest : IRequest<Response<ExpenseEftTransferResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

/// <summary>
/// Carries the shared query's Total unchanged and its rows as IncomeDetailItemDto copies.
/// </summary>
public class ExpenseEftTransferResponse
{
    public decimal Total { get; set; }
    public List<IncomeDetailItemDto> Items { get; set; } = new();
}

/// <summary>
/// No rules beyond those of DateTimeRangeValidator.
/// </summary>
public class ExpenseEftTransferRequestValidator : DateTimeRangeValidator<ExpenseEftTransferRequest> { }

public class ExpenseEftTransferRequestHandler(AppDbContext db) : IRequestHandler<ExpenseEftTransferRequest, Response<ExpenseEftTransferResponse>>
{
    /// <summary>
    /// Asks BankAsync for outgoing 'C' movements with false as the flag, the only difference from
    /// the credit card handler. RunAsync supplies the start and end bounds.
    /// </summary>
    public Task<Response<ExpenseEftTransferResponse>> Handle(ExpenseEftTransferRequest request, CancellationToken cancellationToken)
        => MovementQuery.RunAsync(request, (start, end) => MovementQuery.BankAsync(db, "C", false, start, end, cancellationToken), r => new ExpenseEftTransferResponse { Total = r.Total, Items = MovementTotals.Items(r) });
}
