/*
 * İşlem görmeyen stoklar: active stocks (vw_Stoklar) with no stock movement (StokHareketleri) in the
 * range. Each row carries the last movement date before the range, the days from it to the end of
 * the range, the balance, and Toplam, the balance valued at the latest first purchase price.
 */
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.NoTransactionStockReport;

public class NoTransactionStockReportRequestHandler(AppDbContext db) : IRequestHandler<NoTransactionStockReportRequest, Response<NoTransactionStockReportResponse>>
{
    public async Task<Response<NoTransactionStockReportResponse>> Handle(NoTransactionStockReportRequest request, CancellationToken cancellationToken)
    {
        if (!MovementQuery.TryParseRange(request, out var start, out var end))
            return Response<NoTransactionStockReportResponse>.Fail(MovementQuery.InvalidDate);
        var data = await db.vw_Stoklar
            .Where(s => s.Silindi != true && s.Durumu == true
                        && !db.StokHareketleri.Any(h => h.StokID == s.StokID && h.Silindi != true && h.IslemTarihi >= start && h.IslemTarihi <= end))
            .OrderBy(s => s.StokKod)
            .Select(s => new NoTransactionStockReportItemDto
            {
                StokID = s.StokID,
                StokKodu = s.StokKod,
                StokIsim = s.StokIsim,
                Birim = s.OlcuBirimi,
                Bakiye = s.Bakiye,
                IslemTarihi = db.StokHareketleri.Where(h => h.StokID == s.StokID && h.Silindi != true && h.IslemTarihi < start).Max(h => h.IslemTarihi),
                Toplam = s.Bakiye * db.StokFiyatlar.Where(p => p.StokID == s.StokID && p.Tip == "A" && p.Sira == 1).OrderByDescending(p => p.StokFiyatID).Select(p => p.Fiyat).FirstOrDefault()
            })
            .ToListAsync(cancellationToken);
        foreach (var row in data.Where(r => r.IslemTarihi != null))
            row.Gun = (end.Date - row.IslemTarihi!.Value.Date).Days;
        return Response<NoTransactionStockReportResponse>.SuccessResult(new NoTransactionStockReportResponse { Data = data });
    }
}
