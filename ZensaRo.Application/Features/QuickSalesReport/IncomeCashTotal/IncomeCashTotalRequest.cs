/*
 * Gelirler nakit: incoming cash register movements (KasaHareketleri, HareketTipi 'G') in the range, with register names and their total.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.IncomeCashTotal;

/// <summary>
/// The four range fields are raw strings. Through IDateTimeRangeRequest the whole request goes to
/// MovementQuery.RunAsync in Handle, and IncomeExpenseBalance copies its own range into them field
/// by field.
/// </summary>
public class IncomeCashTotalRequest : IRequest<Response<IncomeCashTotalResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class IncomeCashTotalRequestHandler(AppDbContext db) : IRequestHandler<IncomeCashTotalRequest, Response<IncomeCashTotalResponse>>
{
    /// <summary>
    /// Handle hands everything to MovementQuery.RunAsync with two delegates. The first queries cash
    /// movements of type 'G' between the start and end that RunAsync supplies. The second copies
    /// Total and Items of the shared result into this response type.
    /// </summary>
    public Task<Response<IncomeCashTotalResponse>> Handle(IncomeCashTotalRequest request, CancellationToken cancellationToken)
        => MovementQuery.RunAsync(request, (start, end) => MovementQuery.CashAsync(db, 'G', start, end, cancellationToken), r => new IncomeCashTotalResponse { Total = r.Total, Items = r.Items });
}
