/*
 * Gelir EFT/Havale: incoming bank movements (BankaHareketleri, GC 'G') other than Pos, with their total.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.IncomeEftTransfer;

/// <summary>
/// Same four range fields as the other QuickSalesReport requests, so IncomeExpenseBalance can fill
/// it straight from its own request.
/// </summary>
public class IncomeEftTransferRequest : IRequest<Response<IncomeEftTransferResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

/// <summary>
/// Declares nothing of its own: Total and Items come from MovementTotalResponse and are filled by
/// the mapping in Handle.
/// </summary>
public class IncomeEftTransferResponse : MovementTotalResponse { }

/// <summary>
/// All range rules come from DateTimeRangeValidator; nothing here is specific to EFT or transfer.
/// </summary>
public class IncomeEftTransferRequestValidator : DateTimeRangeValidator<IncomeEftTransferRequest> { }

public class IncomeEftTransferRequestHandler(AppDbContext db) : IRequestHandler<IncomeEftTransferRequest, Response<IncomeEftTransferResponse>>
{
    /// <summary>
    /// BankAsync takes the direction as the string "G", where CashAsync takes a char. The false
    /// flag is the only argument that differs from the IncomePos call, which passes true.
    /// </summary>
    public Task<Response<IncomeEftTransferResponse>> Handle(IncomeEftTransferRequest request, CancellationToken cancellationToken)
        => MovementQuery.RunAsync(request, (start, end) => MovementQuery.BankAsync(db, "G", false, start, end, cancellationToken), r => new IncomeEftTransferResponse { Total = r.Total, Items = r.Items });
}
