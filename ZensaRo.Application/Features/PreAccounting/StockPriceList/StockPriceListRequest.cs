/*
 * Serves one page of active, non-deleted stock items that match an optional search, each with its
 * quantity balance and up to four sales and four purchase prices. The handler counts and pages the
 * stock rows through EF Core. It then runs two raw SQL queries keyed on only that page's IDs, one
 * summing movements into balances and one fetching price rows, and joins both results in memory.
 * An empty page returns early, so the raw queries never run with an empty ID list.
 */
using ZensaRo.Application.Models;
using MediatR;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.PreAccounting.StockPriceList;

public class StockPriceListRequest : IRequest<Response<StockPriceListResponse>>
{
    public string? Search { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class StockPriceListRequestValidator : AbstractValidator<StockPriceListRequest>
{
    public StockPriceListRequestValidator()
    {
        RuleFor(x => x.Page).GreaterThanOrEqualTo(0);
        RuleFor(x => x.PageSize).GreaterThan(0).LessThanOrEqualTo(1000);
    }
}

public class StockPriceListResponse
{
    public List<StockPriceListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}

public class StockPriceListRequestHandler : IRequestHandler<StockPriceListRequest, Response<StockPriceListResponse>>
{
    private AppDbContext _db;

    public StockPriceListRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    /// <summary>
    /// Raw SQL results are mapped onto this class by column name, so its property names must match
    /// the selected columns.
    /// </summary>
    private class StokBakiyeRow
    {
        public int? StokID { get; set; }
        public decimal Bakiye { get; set; }
    }

    private class StokFiyatRow
    {
        public int? StokID { get; set; }
        public int? Sira { get; set; }
        public string? Tip { get; set; }
        public decimal? Fiyat { get; set; }
    }

    public async Task<Response<StockPriceListResponse>> Handle(StockPriceListRequest request, CancellationToken cancellationToken)
    {
        // A search of "0" is treated like a blank one, so no name, code or barcode filter is
        // applied.
        var ara = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search) ? "" : request.Search.Trim();
        // The validator allows Page 0, and both 0 and 1 map to the first page, which makes
        // atlanacak a zero-based page index.
        var sayfa = request.Page <= 1 ? 1 : request.Page;
        var atlanacak = sayfa - 1;
        var alinacak = Math.Max(1, request.PageSize);

        // --- Stok koşullu TotalCount ---
        var baseStokQ = _db.Stoklar.Where(c => c.Durumu == true && c.Silindi != true
            && (string.IsNullOrEmpty(ara)
                || (c.StokIsim != null && c.StokIsim.Contains(ara))
                || (c.StokKod != null && c.StokKod.Contains(ara))
                || (c.Barkod != null && c.Barkod.Contains(ara))));

        var totalCount = await baseStokQ.CountAsync(cancellationToken);
        // The count uses the same filter as the page query. Example: 45 matches with a page size
        // of 20 gives ceil(2.25) = 3 pages.
        var totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling((double)totalCount / alinacak);

        // --- Sayfalanmış stok listesi ---
        var stokList = await baseStokQ
            .Select(c => new { c.StokID, c.StokKod, c.StokIsim })
            .OrderBy(c => c.StokID)
            .Skip(atlanacak * alinacak)
            .Take(alinacak)
            .ToListAsync(cancellationToken);

        // Page 3 of that example skips 2 × 20 = 40 rows and takes the last 5. A page past the end,
        // such as page 4, yields no rows but still returns the totals.
        if (stokList.Count == 0)
        {
            return Response<StockPriceListResponse>.SuccessResult(new StockPriceListResponse
            {
                Data = new List<StockPriceListItemDto>(),
                TotalCount = totalCount,
                TotalPages = totalPages,
                PageNumber = sayfa,
                PageSize = alinacak
            });
        }

        var stokIds = stokList.Select(s => s.StokID).ToList();

        // --- Bakiye: StokHareketleri GROUP BY StokID ---
        var balanceLookup = await GetBakiyeByStokIds(_db, stokIds, cancellationToken);

        // --- Fiyatlar: StokFiyatlar tablosundan ---
        var prices = await GetStokFiyatlarByStokIds(_db, stokIds, cancellationToken);
        // Scans the whole price list for the first row matching the ID, order and type, so a
        // missing price stays null rather than becoming zero.
        decimal? GetFiyat(int stokId, int sira, string tip) =>
            prices.FirstOrDefault(z => z.StokID == stokId && z.Sira == sira && z.Tip == tip)?.Fiyat;

        // Items with no movement rows get a balance of 0, and CurrencyCode is always the fixed
        // "TL".
        var data = stokList.Select(x => new StockPriceListItemDto
        {
            StockId = x.StokID,
            StockCode = x.StokKod,
            StockName = x.StokIsim,
            Balance = balanceLookup.TryGetValue(x.StokID, out var bal) ? bal : 0,
            SalesPrice1 = GetFiyat(x.StokID, 1, "S"),
            SalesPrice2 = GetFiyat(x.StokID, 2, "S"),
            SalesPrice3 = GetFiyat(x.StokID, 3, "S"),
            SalesPrice4 = GetFiyat(x.StokID, 4, "S"),
            PurchasePrice1 = GetFiyat(x.StokID, 1, "A"),
            PurchasePrice2 = GetFiyat(x.StokID, 2, "A"),
            PurchasePrice3 = GetFiyat(x.StokID, 3, "A"),
            PurchasePrice4 = GetFiyat(x.StokID, 4, "A"),
            CurrencyCode = "TL"
        }).ToList();

        return Response<StockPriceListResponse>.SuccessResult(new StockPriceListResponse
        {
            Data = data,
            TotalCount = totalCount,
            TotalPages = totalPages,
            PageNumber = sayfa,
            PageSize = alinacak
        });
    }

    /// <summary>
    /// Belirtilen stok ID'leri için StokHareketleri tablosundan bakiye hesaplar
    /// </summary>
    private static async Task<Dictionary<int, decimal>> GetBakiyeByStokIds(AppDbContext db, List<int> stokIds, CancellationToken cancellationToken)
    {
        if (stokIds.Count == 0)
            return new Dictionary<int, decimal>();

        // Builds one numbered placeholder per ID, so three IDs give "{0},{1},{2}". EF Core binds
        // each placeholder to a parameter from the array passed below, which keeps the ID values
        // out of the SQL text.
        var inClause = string.Join(",", stokIds.Select((_, i) => "{" + i + "}"));
        // The balance is the summed Miktar of rows with GC 'G' minus those with GC 'C', skipping
        // deleted movements. ISNULL makes a side with no rows count as 0.
        string sql = $@"
SELECT StokID,
       ISNULL(SUM(CASE WHEN GC = 'G' THEN Miktar ELSE 0 END), 0) - ISNULL(SUM(CASE WHEN GC = 'C' THEN Miktar ELSE 0 END), 0) AS Bakiye
FROM StokHareketleri
WHERE Silindi <> 1 AND StokID IN ({inClause})
GROUP BY StokID";

        var result = await db.Database.SqlQueryRaw<StokBakiyeRow>(sql, stokIds.Cast<object>().ToArray()).ToListAsync(cancellationToken);

        // Rows with a null StokID are dropped before the dictionary is keyed by ID.
        return result.Where(r => r.StokID.HasValue).ToDictionary(r => r.StokID!.Value, r => r.Bakiye);
    }

    /// <summary>
    /// Belirtilen stok ID'leri için StokFiyatlar tablosundan tüm fiyat tip/sıra'larını getirir
    /// </summary>
    private static async Task<List<StokFiyatRow>> GetStokFiyatlarByStokIds(AppDbContext db, List<int> stokIds, CancellationToken cancellationToken)
    {
        if (stokIds.Count == 0)
            return new List<StokFiyatRow>();

        var inClause = string.Join(",", stokIds.Select((_, i) => "{" + i + "}"));
        // Returns every type and order for each ID, and GetFiyat picks the one it needs.
        string sql = $@"SELECT StokID, Sira, Tip, Fiyat FROM StokFiyatlar WHERE StokID IN ({inClause})";

        return await db.Database.SqlQueryRaw<StokFiyatRow>(sql, stokIds.Cast<object>().ToArray()).ToListAsync(cancellationToken);
    }
}
