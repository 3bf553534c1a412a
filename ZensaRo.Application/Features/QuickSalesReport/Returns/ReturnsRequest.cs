/*
 * İadeler: return invoices (Fatura, FaturaTipi 'İ', FaturaTuru 'AF') whose date and time fall in the
 * range, with the salesperson from vw_Fatura and the payment status from the cash register and bank
 * movements carrying the invoice number (Kasa, POS, Kasa ve POS or Tahsilat YOK, as in
 * SalesInvoiceList).
 */
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.Returns;

/// <summary>
/// Range fields are parsed by MovementQuery.TryParseRange at the start of Handle.
/// </summary>
public class ReturnsRequest : IRequest<Response<ReturnsResponse>>, IDateTimeRangeRequest
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
}

public class ReturnsRequestHandler(AppDbContext db) : IRequestHandler<ReturnsRequest, Response<ReturnsResponse>>
{
    public async Task<Response<ReturnsResponse>> Handle(ReturnsRequest request, CancellationToken cancellationToken)
    {
        // An unparsable range fails with MovementQuery.InvalidDate before any query runs.
        if (!MovementQuery.TryParseRange(request, out var start, out var end))
            return Response<ReturnsResponse>.Fail(MovementQuery.InvalidDate);
        // The database filter compares dates only: >= start.Date keeps the whole first day. The
        // in-memory Where then checks the date plus FaturaSaati against the exact start and end,
        // and a missing time counts as midnight. Example: with a range starting at 10:00, an
        // invoice on that day at 09:30 is fetched and then dropped.
        var invoices = (await db.Fatura
                .Where(f => (f.Silindi == null || f.Silindi == 0) && f.FaturaTipi == "İ" && f.FaturaTuru == "AF"
                            && f.FaturaTarihi != null && f.FaturaTarihi >= start.Date && f.FaturaTarihi <= end)
                .OrderBy(f => f.FaturaTarihi)
                .ToListAsync(cancellationToken))
            .Where(f => f.FaturaTarihi!.Value.Date.Add(f.FaturaSaati ?? TimeSpan.Zero) is var d && d >= start && d <= end)
            .ToList();
        // The ids feed the salesperson lookup. The distinct non-null numbers feed the two payment
        // lookups.
        var ids = invoices.Select(f => f.FaturaID).ToList();
        var nos = invoices.Select(f => f.FaturaNo).Where(n => n != null).Distinct().ToList();
        // A null FaturaID key becomes 0. When the view has several rows for one invoice, the first
        // PlasiyerIsim is kept.
        var names = (await db.vw_Fatura.Where(v => ids.Contains(v.FaturaID)).Select(v => new { v.FaturaID, v.PlasiyerIsim }).ToListAsync(cancellationToken))
            .GroupBy(v => v.FaturaID).ToDictionary(g => g.Key ?? 0, g => g.First().PlasiyerIsim);
        // Cash movements of type AF are matched by document number, not by id, and summed per
        // number. Returns sharing a number therefore see the same sum.
        var kasa = (await db.KasaHareketleri.Where(k => k.Silindi != true && k.Tip == "AF" && nos.Contains(k.BelgeNo))
                .GroupBy(k => k.BelgeNo).Select(g => new { g.Key, Sum = g.Sum(x => x.Tutar ?? 0) }).ToListAsync(cancellationToken))
            .ToDictionary(x => x.Key!, x => x.Sum);
        // Same grouping over bank movements; their sum is what the status reports as POS.
        var pos = (await db.BankaHareketleri.Where(b => b.Silindi != true && b.Tip == "AF" && nos.Contains(b.BelgeNo))
                .GroupBy(b => b.BelgeNo).Select(g => new { g.Key, Sum = g.Sum(x => x.Tutar ?? 0) }).ToListAsync(cancellationToken))
            .ToDictionary(x => x.Key!, x => x.Sum);
        var data = invoices.Select(f =>
        {
            // When a number has no movements, TryGetValue leaves k or p at 0.
            kasa.TryGetValue(f.FaturaNo ?? "", out var k);
            pos.TryGetValue(f.FaturaNo ?? "", out var p);
            names.TryGetValue(f.FaturaID ?? 0, out var name);
            // Example: a cash sum of 100 with a bank sum of 0 gives Kasa, and 0 with 40 gives POS.
            // Both positive gives Kasa ve POS. Any other pair, including negative sums or both
            // zero, gives Tahsilat YOK.
            return new ReturnsItemDto
            {
                InvoiceId = f.FaturaID,
                InvoiceNo = f.FaturaNo,
                InvoiceDate = f.FaturaTarihi,
                Total = f.GenelToplam,
                SalesRepresentativeName = name,
                PaymentStatus = k > 0 && p == 0 ? "Kasa" : k == 0 && p > 0 ? "POS" : k > 0 && p > 0 ? "Kasa ve POS" : "Tahsilat YOK"
            };
        }).ToList();
        return Response<ReturnsResponse>.SuccessResult(new ReturnsResponse { Data = data });
    }
}
