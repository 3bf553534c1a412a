/*
 * Sums cash-register movements recorded between two instants. The date strings are cleaned,
 * repaired by NormalizeDatePart, parsed against DateFormats and given StartTime or EndTime, the
 * same way the general-total handler does it. A single aggregate query returns only the total,
 * with no rows. Dates that cannot be parsed return a failed Response before any query runs.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using System.Text.RegularExpressions;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndCashTotal;

public class DayEndCashTotalRequestHandler : IRequestHandler<DayEndCashTotalRequest, Response<DayEndCashTotalResponse>>
{
    private readonly AppDbContext _db;

    public DayEndCashTotalRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    /// <summary>
    /// Only a colon between the first two date numbers is rewritten, so "5:1.2025" becomes
    /// "5.1.2025"; anything after the first space or 'T' is kept as it is.
    /// </summary>
    private static string NormalizeDatePart(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return value;
        var s = value.Trim();
        var spaceIdx = s.IndexOf(' ');
        var tIdx = s.IndexOf('T');
        var splitAt = spaceIdx >= 0 && tIdx >= 0 ? Math.Min(spaceIdx, tIdx) : (spaceIdx >= 0 ? spaceIdx : (tIdx >= 0 ? tIdx : s.Length));
        var datePart = s.Substring(0, splitAt);
        var timePart = splitAt < s.Length ? s.Substring(splitAt) : "";
        var fixedDate = Regex.Replace(datePart, @"^(\d{1,2}):(\d{1,2})\.", "$1.$2.");
        return fixedDate + timePart;
    }

    public async Task<Response<DayEndCashTotalResponse>> Handle(DayEndCashTotalRequest request, CancellationToken cancellationToken)
    {
        // Lowercase 'z' is turned into ':' before parsing, and a null date string becomes empty
        // and then fails to parse.
        var cleanedStartDate = (request.StartDate ?? string.Empty).Replace("z", ":").Trim();
        var cleanedEndDate = (request.EndDate ?? string.Empty).Replace("z", ":").Trim();
        var start = NormalizeDatePart(cleanedStartDate);
        var end = NormalizeDatePart(cleanedEndDate);

        if (!DateTime.TryParseExact(start, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate)
            || !DateTime.TryParseExact(end, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<DayEndCashTotalResponse>.Fail("Invalid date/time format. Example: 10.01.2025, 2025-01-10, 10.01.2025 08:30 or 2025-01-10T14:00:00");
        }

        // Varsa StartTime / EndTime ile tarih aralığına saat ekle
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTimeSpan))
        {
            startDate = startDate.Date.Add(startTimeSpan);
        }
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTimeSpan))
        {
            // EndDate's own time is replaced, so EndTime "23:59:59" on 10.01.2025 ends the range
            // just before 10.01.2025 23:59:59.
            endDate = endDate.Date.Add(endTimeSpan);
        }
        else if (end.IndexOfAny(new[] { ' ', 'T' }) < 0)
        {
            endDate = endDate.Date.AddDays(1);
        }

        // Matches movements not flagged as deleted whose HareketTipi equals the character code of
        // 'G' and that lie from the start up to, not including, the end; a null Tutar counts as
        // zero.
        var total = await _db.KasaHareketleri
            .Where(c => c.Silindi != true && c.HareketTipi == (int?)'G' && c.IslemTarihi != null && c.IslemTarihi.Value >= startDate && c.IslemTarihi.Value < endDate)
            .SumAsync(c => (decimal?)c.Tutar ?? 0, cancellationToken);

        return Response<DayEndCashTotalResponse>.SuccessResult(new DayEndCashTotalResponse
        {
            Total = total
        });
    }

    /// <summary>
    /// Formats without a time leave the parsed value at midnight, and "d.M.yyyy H:mm" accepts a
    /// single-digit day, month and hour.
    /// </summary>
    private static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy",
        "dd.MM.yyyy HH:mm", "dd.MM.yyyy HH:mm:ss", "d.M.yyyy H:mm", "d.M.yyyy HH:mm",
        "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss",
        "dd/MM/yyyy HH:mm", "dd/MM/yyyy HH:mm:ss"
    };
}
