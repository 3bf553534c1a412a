/*
 * Gider nakit: outgoing cash register movements (KasaHareketleri, HareketTipi 'C') in the range, with register names and their total.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.ExpenseCashTotal;

/// <summary>
/// Raw date and time strings, parsed in the handler through MovementQuery.TryParseRange.
/// </summary>
public class ExpenseCashTotalRequest : IRequest<Response<ExpenseCashTotalResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

/// <summary>
/// Adds nothing to MovementTotalResponse. The handler copies Total and reuses the same Items list.
/// </summary>
public class ExpenseCashTotalResponse : MovementTotalResponse { }

/// <summary>
/// Both dates are required. A start or end time is checked only when it is non-blank.
/// </summary>
public class ExpenseCashTotalRequestValidator : DateTimeRangeValidator<ExpenseCashTotalRequest> { }

public class ExpenseCashTotalRequestHandler(AppDbContext db) : IRequestHandler<ExpenseCashTotalRequest, Response<ExpenseCashTotalResponse>>
{
    /// <summary>
    /// CashAsync with 'C' keeps outgoing register rows in the inclusive range. Without an end time,
    /// 01.01.2026 to 31.01.2026 runs through 31.01.2026 23:59:59.997.
    /// </summary>
    public Task<Response<ExpenseCashTotalResponse>> Handle(ExpenseCashTotalRequest request, CancellationToken cancellationToken)
        => MovementQuery.RunAsync(request, (start, end) => MovementQuery.CashAsync(db, 'C', start, end, cancellationToken), r => new ExpenseCashTotalResponse { Total = r.Total, Items = r.Items });
}
