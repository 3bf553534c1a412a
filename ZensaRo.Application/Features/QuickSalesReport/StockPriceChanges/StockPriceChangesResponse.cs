/*
 * Stok fiyatı değişenler: the stocks whose price changed in the range, as the stock label job reads
 * them (p_FiyatiDegisenStokListesi, IslemTarihi1/IslemTarihi2 as yyyyMMdd), with their first
 * purchase and sales prices; the procedure gives no unit or editing user.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.QuickSalesReport.StockPriceChanges;

public class StockPriceChangesResponse
{
    public List<StockPriceChangesItemDto> Data { get; set; } = new();
}

/// <summary>
/// The handler never sets Birim or DegistirenKullanici, so they are null in every row.
/// </summary>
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

public class StockPriceChangesRequestHandler(IStoredProcedureRepository storedProcedureRepository) : IRequestHandler<StockPriceChangesRequest, Response<StockPriceChangesResponse>>
{
    public async Task<Response<StockPriceChangesResponse>> Handle(StockPriceChangesRequest request, CancellationToken cancellationToken)
    {
        // An unparsable range fails with MovementQuery.InvalidDate before the procedure runs.
        if (!MovementQuery.TryParseRange(request, out var start, out var end))
            return Response<StockPriceChangesResponse>.Fail(MovementQuery.InvalidDate);
        // The yyyyMMdd format drops the time of day, so StartTime and EndTime have no effect on
        // this report. Example: 08:30 to 17:00 on one day sends the same day string as both
        // parameters.
        var result = await storedProcedureRepository.ExecuteQueryAsync<FiyatiDegisenStokListesi>("p_FiyatiDegisenStokListesi", new Dictionary<string, object>
        {
            { "IslemTarihi1", start.ToString("yyyyMMdd") }, { "IslemTarihi2", end.ToString("yyyyMMdd") }
        });
        // A null or failed result becomes Fail, with the repository message or a fixed text.
        if (result is null || !result.IsSuccess)
            return Response<StockPriceChangesResponse>.Fail(result?.ErrorMessage ?? "p_FiyatiDegisenStokListesi failed.");
        // Rows keep the procedure's order. AlisFiyat1 and SatisFiyat1 become the purchase and
        // sales prices, and DuzenlemeTarihi becomes the change date.
        var data = result.Data.Select(s => new StockPriceChangesItemDto
        {
            StokID = s.StokID,
            StokKodu = s.StokKod,
            StokIsim = s.StokIsim,
            AlisFiyati = s.AlisFiyat1,
            SatisFiyati = s.SatisFiyat1,
            DegisiklikTarihi = s.DuzenlemeTarihi
        }).ToList();
        return Response<StockPriceChangesResponse>.SuccessResult(new StockPriceChangesResponse { Data = data });
    }
}
