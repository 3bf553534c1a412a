/*
 * Gider kredi kartı: outgoing bank movements (BankaHareketleri, GC 'C') whose IslemTipi is Pos, with their total.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.ExpenseCreditCard;

/// <summary>
/// Both dates are required strings. Times are optional, and a bare hour such as "8" parses as
/// 08:00.
/// </summary>
public class ExpenseCreditCardRequest : IRequest<Response<ExpenseCreditCardResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

/// <summary>
/// The shape is identical to MovementTotalResponse. Total and Items are copied straight from the
/// shared result.
/// </summary>
public class ExpenseCreditCardResponse : MovementTotalResponse { }

public class ExpenseCreditCardRequestValidator : DateTimeRangeValidator<ExpenseCreditCardRequest> { }

public class ExpenseCreditCardRequestHandler(AppDbContext db) : IRequestHandler<ExpenseCreditCardRequest, Response<ExpenseCreditCardResponse>>
{
    /// <summary>
    /// BankAsync with "C" and true keeps outgoing rows whose IslemTipi equals "Pos" exactly. The
    /// EFT/Havale report queries the same direction with pos false. A date that does not parse
    /// fails before any query runs.
    /// </summary>
    public Task<Response<ExpenseCreditCardResponse>> Handle(ExpenseCreditCardRequest request, CancellationToken cancellationToken)
        => MovementQuery.RunAsync(request, (start, end) => MovementQuery.BankAsync(db, "C", true, start, end, cancellationToken), r => new ExpenseCreditCardResponse { Total = r.Total, Items = r.Items });
}
