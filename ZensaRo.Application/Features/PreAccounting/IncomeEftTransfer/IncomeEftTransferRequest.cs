/*
 * Gelir EFT/Havale: incoming bank movements (BankaHareketleri, GC 'G') other than Pos, with their total.
 */
using ZensaRo.Application.Features.PreAccounting.Common;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;
using IncomeDetailItemDto = ZensaRo.Application.Features.PreAccounting.Common.IncomeDetailItemDto;

namespace ZensaRo.Application.Features.PreAccounting.IncomeEftTransfer;

/// <summary>
/// The date strings default to empty and the times are optional. The IDateTimeRangeRequest
/// interface is how RunAsync and the shared validator reach them.
/// </summary>
public class IncomeEftTransferRequest : IRequest<Response<IncomeEftTransferResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

/// <summary>
/// Holds the shared query's Total and its rows, copied into IncomeDetailItemDto by
/// MovementTotals.Items.
/// </summary>
public class IncomeEftTransferResponse
{
    public decimal Total { get; set; }
    public List<IncomeDetailItemDto> Items { get; set; } = new();
}

/// <summary>
/// Uses DateTimeRangeValidator's rules as they are.
/// </summary>
public class IncomeEftTransferRequestValidator : DateTimeRangeValidator<IncomeEftTransferRequest> { }

public class IncomeEftTransferRequestHandler(AppDbContext db) : IRequestHandler<IncomeEftTransferRequest, Response<IncomeEftTransferResponse>>
{
    /// <summary>
    /// Same BankAsync call as the outgoing EFT handler except for direction 'G', with false as the
    /// flag value. RunAsync passes in the start and end bounds.
    /// </summary>
    public Task<Response<IncomeEftTransferResponse>> Handle(IncomeEftTransferRequest request, CancellationToken cancellationToken)
        => MovementQuery.RunAsync(request, (start, end) => MovementQuery.BankAsync(db, "G", false, start, end, cancellationToken), r => new IncomeEftTransferResponse { Total = r.Total, Items = MovementTotals.Items(r) });
}
