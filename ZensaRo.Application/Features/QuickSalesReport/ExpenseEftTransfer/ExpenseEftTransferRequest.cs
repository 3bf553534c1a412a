/*
 * Gider EFT/Havale: outgoing bank movements (BankaHareketleri, GC 'C') other than Pos, with their total.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.ExpenseEftTransfer;

/// <summary>
/// The strings are parsed only in the handler. An unparseable date there yields the InvalidDate
/// failure, and no query runs.
/// </summary>
public class ExpenseEftTransferRequest : IRequest<Response<ExpenseEftTransferResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

/// <summary>
/// Adds nothing to MovementTotalResponse. The handler fills Total and Items directly from the
/// shared result.
/// </summary>
public class ExpenseEftTransferResponse : MovementTotalResponse { }

/// <summary>
/// Checks that both dates are present, and checks a time only when it is not blank.
/// </summary>
public class ExpenseEftTransferRequestValidator : DateTimeRangeValidator<ExpenseEftTransferRequest> { }

public class ExpenseEftTransferRequestHandler(AppDbContext db) : IRequestHandler<ExpenseEftTransferRequest, Response<ExpenseEftTransferResponse>>
{
    /// <summary>
    /// BankAsync with "C" and false keeps outgoing rows whose IslemTipi differs from "Pos", ordered
    /// by IslemTarihi. Total is the sum of their amounts, with a null amount counted as 0.
    /// </summary>
    public Task<Response<ExpenseEftTransferResponse>> Handle(ExpenseEftTransferRequest request, CancellationToken cancellationToken)
        => MovementQuery.RunAsync(request, (start, end) => MovementQuery.BankAsync(db, "C", false, start, end, cancellationToken), r => new ExpenseEftTransferResponse { Total = r.Total, Items = r.Items });
}
