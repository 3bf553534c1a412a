/*
 * Gelir POS: incoming bank movements (BankaHareketleri, GC 'G') whose IslemTipi is Pos, with their total.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.IncomePos;

/// <summary>
/// Same range shape as the other QuickSalesReport requests; IncomeExpenseBalance fills it from its
/// own request.
/// </summary>
public class IncomePosRequest : IRequest<Response<IncomePosResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

/// <summary>
/// Total and Items are inherited from MovementTotalResponse and set by the mapping in Handle.
/// </summary>
public class IncomePosResponse : MovementTotalResponse { }

public class IncomePosRequestValidator : DateTimeRangeValidator<IncomePosRequest> { }

public class IncomePosRequestHandler(AppDbContext db) : IRequestHandler<IncomePosRequest, Response<IncomePosResponse>>
{
    /// <summary>
    /// Identical to the IncomeEftTransfer call except that the flag is true. Both read incoming
    /// ("G") bank movements over the same parsed range.
    /// </summary>
    public Task<Response<IncomePosResponse>> Handle(IncomePosRequest request, CancellationToken cancellationToken)
        => MovementQuery.RunAsync(request, (start, end) => MovementQuery.BankAsync(db, "G", true, start, end, cancellationToken), r => new IncomePosResponse { Total = r.Total, Items = r.Items });
}
