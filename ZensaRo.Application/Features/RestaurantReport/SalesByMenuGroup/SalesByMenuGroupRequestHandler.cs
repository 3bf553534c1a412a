/*
 * Turns a menu-group sales request into one SQL query. Handle parses both dates against fixed
 * formats and parses the optional times. It joins each date with its time into an inclusive range,
 * then sums qualifying order lines per menu group name. Any parse failure returns a failed
 * Response before the database is touched.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByMenuGroup;

public class SalesByMenuGroupRequestHandler : IRequestHandler<SalesByMenuGroupRequest, Response<SalesByMenuGroupResponse>>
{
    private readonly AppDbContext _db;

    public SalesByMenuGroupRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<SalesByMenuGroupResponse>> Handle(SalesByMenuGroupRequest request, CancellationToken cancellationToken)
    {
        // Every lowercase 'z' becomes a colon before parsing; a null date becomes empty and then
        // fails parsing.
        var startStr = request.StartDate?.Replace('z', ':').Trim() ?? "";
        var endStr = request.EndDate?.Replace('z', ':').Trim() ?? "";

        // Both dates must match one of DateFormats exactly under the invariant culture, so text
        // that also carries a time of day fails.
        if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startParsed) ||
            !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endParsed))
        {
            return Response<SalesByMenuGroupResponse>.Fail("Geçersiz tarih formatı. Örnek: 10.01.2025 veya 2025-01-10");
        }

        var start = startParsed.Date;
        var end = endParsed.Date;
        var startTime = NormalizeTime(request.StartTime);
        var endTime = NormalizeTime(request.EndTime);

        // NormalizeTime returns null for both blank and unparseable input, so the raw text
        // decides: blank means use the default, anything else is an error.
        if (startTime == null && !string.IsNullOrWhiteSpace(request.StartTime))
        {
            return Response<SalesByMenuGroupResponse>.Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");
        }
        if (endTime == null && !string.IsNullOrWhiteSpace(request.EndTime))
        {
            return Response<SalesByMenuGroupResponse>.Fail("Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59).");
        }
        // The range is continuous, not a daily window: StartTime 08:00 and EndTime 18:00 over two
        // days include the first evening and the second early morning.
        var startDateTime = start.Add(startTime ?? TimeSpan.Zero);
        var endDateTime = end.Add(endTime ?? new TimeSpan(23, 59, 59));

        // Aliases must match SalesByMenuGroupItemDto property names. Invoice times are cut to
        // whole seconds, so 23:59:59 covers the last second. Price adds each line's unit price:
        // lines of 2 for 20 and 1 for 12 give Price 22, and zero-quantity lines add 0.
        var data = await _db.Database.SqlQueryRaw<SalesByMenuGroupItemDto>(
            @"WITH FaturaIds AS (
    SELECT FaturaID FROM Fatura WITH (NOLOCK)
    WHERE (Silindi = 0 OR Silindi IS NULL) AND FaturaTipi = 'R' AND FaturaTuru = 'SF'
    AND CONVERT(DATETIME, CONVERT(VARCHAR(10), FaturaTarihi, 120) + ' ' + LEFT(ISNULL(CONVERT(VARCHAR(12), FaturaSaati, 114), '00:00:00'), 8)) BETWEEN {0} AND {1}
)
SELECT 
    f.MenuGroupName AS GroupCode,
    SUM(f.StokMiktar) AS Quantity,
    SUM(CASE WHEN f.StokMiktar <> 0 THEN f.StokTutar / f.StokMiktar ELSE 0 END) AS Price,
    SUM(f.StokTutar) AS Amount
FROM RestaurantAdisyonDetay f WITH (NOLOCK)
INNER JOIN RestaurantAdisyonUst d WITH (NOLOCK) ON f.FaturaID = d.FaturaID AND (d.IptalEdildi IS NULL OR d.IptalEdildi <> 1)
INNER JOIN RestaurantMasalar m WITH (NOLOCK) ON d.MasaID = m.ID
INNER JOIN FaturaIds fi ON f.FaturaID = fi.FaturaID
WHERE ISNULL(f.StokKodu, '') != 'SERVSAATUCRET'
GROUP BY f.MenuGroupName
ORDER BY f.MenuGroupName",
            startDateTime, endDateTime)
            .ToListAsync(cancellationToken);

        return Response<SalesByMenuGroupResponse>.SuccessResult(new SalesByMenuGroupResponse { Data = data });
    }

    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

    private static TimeSpan? NormalizeTime(string? time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        if (int.TryParse(time.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out var hour))
            return hour < 24 ? TimeSpan.FromHours(hour) : null;
        return TimeSpan.TryParse(time.Trim(), out var ts) ? ts : null;
    }
}
