/*
 * Totals invoice grand totals per hall group code. Handle parses dates and optional times as the
 * menu-group handler does and builds an inclusive timestamp range. It then runs one SQL query that
 * ties each invoice to its table and to that table's group code. Parse failures return a failed
 * Response without querying.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByHall;

public class SalesByHallRequestHandler : IRequestHandler<SalesByHallRequest, Response<SalesByHallResponse>>
{
    private readonly AppDbContext _db;

    public SalesByHallRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<SalesByHallResponse>> Handle(SalesByHallRequest request, CancellationToken cancellationToken)
    {
        // A lowercase 'z' is read as a colon; a null date becomes empty and fails parsing.
        var startStr = request.StartDate?.Replace('z', ':').Trim() ?? "";
        var endStr = request.EndDate?.Replace('z', ':').Trim() ?? "";

        if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startParsed) ||
            !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endParsed))
        {
            return Response<SalesByHallResponse>.Fail("Geçersiz tarih formatı. Örnek: 10.01.2025 veya 2025-01-10");
        }

        // Only the day is kept; the time of day comes solely from StartTime and EndTime.
        var start = startParsed.Date;
        var end = endParsed.Date;

        var startTime = NormalizeTime(request.StartTime);
        var endTime = NormalizeTime(request.EndTime);

        // Blank times fall back to defaults; non-blank text that did not parse is an error, so a
        // bad time never silently becomes midnight.
        if (startTime == null && !string.IsNullOrWhiteSpace(request.StartTime))
        {
            return Response<SalesByHallResponse>.Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");
        }

        if (endTime == null && !string.IsNullOrWhiteSpace(request.EndTime))
        {
            return Response<SalesByHallResponse>.Fail("Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59).");
        }

        var startDateTime = start.Add(startTime ?? TimeSpan.Zero);
        // Omitting EndTime gives 23:59:59, which covers the whole last second because the query
        // cuts invoice times to whole seconds.
        var endDateTime = end.Add(endTime ?? new TimeSpan(23, 59, 59));

        // Each invoice's date and time are joined into one timestamp and compared with BETWEEN, so
        // both ends are inclusive; a missing invoice time counts as midnight. Invoices on
        // cancelled orders are dropped.
        var data = await _db.Database.SqlQueryRaw<SalesByHallItemDto>(
            @"WITH FaturaIds AS (
    SELECT FaturaID FROM Fatura WITH (NOLOCK)
    WHERE (Silindi = 0 OR Silindi IS NULL) AND FaturaTipi = 'R' AND FaturaTuru = 'SF'
    AND CONVERT(DATETIME, CONVERT(VARCHAR(10), FaturaTarihi, 120) + ' ' + LEFT(ISNULL(CONVERT(VARCHAR(12), FaturaSaati, 114), '00:00:00'), 8)) BETWEEN {0} AND {1}
)
SELECT w.GrupKod AS GroupCode, SUM(ISNULL(f.GenelToplam, 0)) AS Total
FROM Fatura f WITH (NOLOCK)
INNER JOIN RestaurantAdisyonUst z WITH (NOLOCK) ON f.FaturaID = z.FaturaID AND (z.IptalEdildi IS NULL OR z.IptalEdildi <> 1)
INNER JOIN RestaurantMasalar x WITH (NOLOCK) ON z.MasaID = x.ID
INNER JOIN GrupKodlari w WITH (NOLOCK) ON x.GrupKodID = w.GrupKodID
INNER JOIN FaturaIds fi ON f.FaturaID = fi.FaturaID
WHERE (f.Silindi = 0 OR f.Silindi IS NULL) AND f.FaturaTipi = 'R' AND f.FaturaTuru = 'SF'
GROUP BY w.GrupKod
ORDER BY w.GrupKod",
            startDateTime, endDateTime)
            .ToListAsync(cancellationToken);

        return Response<SalesByHallResponse>.SuccessResult(new SalesByHallResponse { Data = data });
    }

    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

    private static TimeSpan? NormalizeTime(string? time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        var trimmed = time.Trim();
        if (int.TryParse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture, out _)) trimmed += ":00";
        return TimeSpan.TryParse(trimmed, out var ts) ? ts : null;
    }
}
