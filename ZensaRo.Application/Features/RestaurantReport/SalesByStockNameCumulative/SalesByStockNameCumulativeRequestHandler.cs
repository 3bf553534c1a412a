/*
 * Turns the request's date strings and optional times into one inclusive timestamp window. It then
 * runs a single EF Core query over stock movements in that window, grouped by stock ID, to total
 * quantity and amount, take the top unit price and look up name, code and menu group. Date and
 * time parsing happen first and return a failed response before any database work. The helper
 * methods are static and stateless, so the injected context is the only shared state.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Entities.Restaurant;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByStockNameCumulative;

public class SalesByStockNameCumulativeRequestHandler
    : IRequestHandler<SalesByStockNameCumulativeRequest, Response<SalesByStockNameCumulativeResponse>>
{
    private readonly AppDbContext _context;

    /// <summary>
    /// Exact parsing tries these formats with the invariant culture; every dot or slash form puts
    /// the day before the month, so "01/10/2025" reads as 1 October.
    /// </summary>
    private static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy",
        "d.M.yyyy",
        "dd.MM.yy",
        "d.M.yy",
        "yyyy-MM-dd",
        "dd/MM/yyyy",
        "d/M/yyyy",
        "d/M/yy"
    };

    public SalesByStockNameCumulativeRequestHandler(AppDbContext db)
    {
        _context = db;
    }

    public async Task<Response<SalesByStockNameCumulativeResponse>> Handle(
        SalesByStockNameCumulativeRequest request,
        CancellationToken cancellationToken)
    {
        // ===============================
        // 1) DATE PARSE
        // ===============================
        var startDateStr = NormalizeDateString(request.StartDate);
        var endDateStr = NormalizeDateString(request.EndDate);

        // NormalizeDateString turns a blank date into an empty string, which TryParseDate rejects,
        // so both dates are required.
        if (!TryParseDate(startDateStr, out var start) ||
            !TryParseDate(endDateStr, out var end))
        {
            return Response<SalesByStockNameCumulativeResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
        }

        // Any time of day in the parsed dates is dropped here, so time bounds come only from
        // StartTime and EndTime.
        var startDateOnly = start.Date;
        var endDateOnly = end.Date;

        // ===============================
        // 2) TIME PARSE
        // ===============================
        TimeSpan? startTime = !string.IsNullOrWhiteSpace(request.StartTime)
            ? NormalizeTime(request.StartTime)
            : null;

        TimeSpan? endTime = !string.IsNullOrWhiteSpace(request.EndTime)
            ? NormalizeTime(request.EndTime)
            : null;

        // NormalizeTime returns null for both blank and unparseable input, so null next to
        // non-blank text means the text failed to parse. A blank time simply leaves that end
        // without a time bound.
        if (startTime == null && !string.IsNullOrWhiteSpace(request.StartTime))
            return Response<SalesByStockNameCumulativeResponse>.Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");

        if (endTime == null && !string.IsNullOrWhiteSpace(request.EndTime))
            return Response<SalesByStockNameCumulativeResponse>.Fail("Geçersiz bitiş saati formatı (örn: 18:00 veya 18:00:00).");

        DateTime filterStart, filterEnd;

        // When at least one time is given and the two differ, the window is one continuous span
        // from start date plus start time to end date plus end time. A missing start time defaults
        // to midnight and a missing end time to 23:59:59, so 10.01.2025 08:00 to 12.01.2025 18:00
        // covers 2025-01-10 08:00 through 2025-01-12 18:00.
        if ((startTime != null || endTime != null) && startTime != endTime)
        {
            filterStart = startDateOnly.Add(startTime ?? TimeSpan.Zero);
            filterEnd = endDateOnly.Add(endTime ?? new TimeSpan(23, 59, 59));
        }
        else
        {
            // With no times, or equal ones, whole days are used: adding a day and removing one
            // tick turns end date 12.01.2025 into 2025-01-12 23:59:59.9999999.
            filterStart = startDateOnly;
            filterEnd = endDateOnly.AddDays(1).AddTicks(-1);
        }

        // ===============================
        // 3) ANA BASE QUERY
        // ===============================
        var stockSearch = request.StockNameSearch?.Trim();

        // Both window bounds are inclusive, a null Silindi counts as not deleted, and only rows
        // with empty or zero Iskonto1 are kept. Each group becomes one row: name and code come
        // from Stoklar by StokID, and the menu group maps the product's first
        // RestaurantUrunListesi category through GrupKodlari. Null quantities and prices count as
        // zero, so entries of 2 at 10 and 3 at 12 give Quantity 5, Price 12 and Amount 56. Rows
        // are sorted by stock code after projection.
        var baseQuery = _context.StokHareketleri
            .Where(c =>
                c.Silindi != true &&
                c.GC == "C" &&
                c.Tip == "SF"
                &&
                (c.Iskonto1 == null || c.Iskonto1 == 0) &&
                c.KayitTarihi != null &&
                c.KayitTarihi.Value >= filterStart &&
                c.KayitTarihi.Value <= filterEnd &&
                (string.IsNullOrWhiteSpace(stockSearch) ||
                 (c.StokIsim != null && c.StokIsim.Contains(stockSearch)))
            )
            .GroupBy(c => c.StokID);

        // ===============================
        // 4) SELECT → PROJECTION BURADA
        // ===============================
        var salesByStokName = await baseQuery
            .Select(s => new SalesByStockNameCumulativeItemDto
            {
                StockName = _context.Stoklar
                    .Where(z => z.StokID == s.Key)
                    .Select(z => z.StokIsim)
                    .FirstOrDefault(),

                StockCode = _context.Stoklar
                    .Where(z => z.StokID == s.Key)
                    .Select(z => z.StokKod)
                    .FirstOrDefault(),

                MenuGroup = _context.GrupKodlari
                    .Where(g => g.GrupKodID ==
                        _context.RestaurantUrunListesi
                            .Where(l => l.UrunID == s.Key)
                            .Select(l => l.KategoriID)
                            .FirstOrDefault())
                    .Select(g => g.GrupKod)
                    .FirstOrDefault(),

                Quantity = (decimal?)s.Sum(t => t.Miktar ?? 0),
                Price = (decimal?)s.Max(t => t.Fiyat),
                Amount = (decimal?)s.Sum(t => (t.Miktar ?? 0) * (t.Fiyat ?? 0))
            })
            .OrderBy(c => c.StockCode)
            .ToListAsync(cancellationToken);

        // ===============================
        // 5) RESPONSE
        // ===============================
        return Response<SalesByStockNameCumulativeResponse>.SuccessResult(
            new SalesByStockNameCumulativeResponse
            {
                Data = salesByStokName
            });
    }

    private static TimeSpan? NormalizeTime(string time)
    {
        // Blank input yields null, which Handle reads as no time bound.
        if (string.IsNullOrWhiteSpace(time))
            return null;

        if (int.TryParse(time.Trim(), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _))
            time = time.Trim() + ":00";

        if (!TimeSpan.TryParse(time.Trim(), out var parsed))
            return null;

        return parsed;
    }

    private static string NormalizeDateString(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return "";

        // Lookalike dot characters become ASCII dots so that dotted input can match the dd.MM.yyyy
        // formats.
        return value
            .Replace('z', ':')
            .Replace('․', '.')
            .Replace('．', '.')     // full-width dot
            .Trim();
    }

    private static bool TryParseDate(string value, out DateTime result)
    {
        // The out parameter must be assigned on every path, so default is what callers get when
        // parsing fails.
        result = default;

        if (string.IsNullOrWhiteSpace(value))
            return false;

        // The exact formats are tried first, and only when none match does the general
        // invariant-culture parse run, which also accepts forms such as ISO timestamps with a time
        // part.
        return DateTime.TryParseExact(
                   value,
                   DateFormats,
                   System.Globalization.CultureInfo.InvariantCulture,
                   System.Globalization.DateTimeStyles.None,
                   out result)
               ||
               DateTime.TryParse(
                   value,
                   System.Globalization.CultureInfo.InvariantCulture,
                   System.Globalization.DateTimeStyles.None,
                   out result);
    }
}
