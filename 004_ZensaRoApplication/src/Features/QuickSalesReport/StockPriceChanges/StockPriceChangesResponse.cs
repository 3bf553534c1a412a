/*
 * Stok fiyatı değişenler: active stocks (vw_Stoklar) whose card was updated (DuzenlemeTarihi) in
 * the range, with their latest first purchase and sales prices from StokFiyatlar (highest
 * StokFiyatID of Tip 'A' / 'S', Sira 1).
 */
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.QuickSalesReport.StockPriceChanges;

public class StockPriceChangesResponse
{
    public List<StockPriceChangesItemDto> Data { get; set; } = new();
}

public class StockPriceChangesItemDto
{
    public int? StokID { get; set; }
    public string? StokKodu { get; set; }
    public string? StokIsim { get; set; }
    public string? Birim { get; set; }
    public decimal? AlisFiyati { get; set; }
    public decimal? SatisFiyati { get; set; }
    public DateTime? DegisiklikTarihi { get; set; }
    public string? DegistirenKullanici { get; set; }
}

public class StockPriceChangesRequestValidator : DateTimeRangeValidator<StockPriceChangesRequest> { }

public class StockPriceChangesRequestHandler(AppDbContext db) : IRequestHandler<StockPriceChangesRequest, Response<StockPriceChangesResponse>>
{
    public async Task<Response<StockPriceChangesResponse>> Handle(StockPriceChangesRequest request, CancellationToken cancellationToken)
    {
        if (!MovementQuery.TryParseRange(request, out var start, out var end))
            return Response<StockPriceChangesResponse>.Fail(MovementQuery.InvalidDate);
        var data = await db.vw_Stoklar
            .Where(s => s.Silindi != true && s.DuzenlemeTarihi != null && s.DuzenlemeTarihi >= start && s.DuzenlemeTarihi <= end)
            .OrderByDescending(s => s.DuzenlemeTarihi)
            .Select(s => new StockPriceChangesItemDto
            {
                StokID = s.StokID,
                StokKodu = s.StokKod,
                StokIsim = s.StokIsim,
                Birim = s.OlcuBirimi,
                AlisFiyati = db.StokFiyatlar.Where(p => p.StokID == s.StokID && p.Tip == "A" && p.Sira == 1).OrderByDescending(p => p.StokFiyatID).Select(p => p.Fiyat).FirstOrDefault(),
                SatisFiyati = db.StokFiyatlar.Where(p => p.StokID == s.StokID && p.Tip == "S" && p.Sira == 1).OrderByDescending(p => p.StokFiyatID).Select(p => p.Fiyat).FirstOrDefault(),
                DegisiklikTarihi = s.DuzenlemeTarihi,
                DegistirenKullanici = s.DuzenlemeYapanKullanici
            })
            .ToListAsync(cancellationToken);
        return Response<StockPriceChangesResponse>.SuccessResult(new StockPriceChangesResponse { Data = data });
    }
}
