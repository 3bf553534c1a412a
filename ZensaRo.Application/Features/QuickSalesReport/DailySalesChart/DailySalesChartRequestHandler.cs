/*
 * Answers a daily sales chart request by parsing the date range, summing non-deleted invoice rows
 * per calendar day in the database, and returning one item per day. H/SF rows add to Total and
 * İ/AF rows add to ReturnTotal. Parsing happens before any query, so a bad date returns a failed
 * Response instead of throwing. Days with no matching rows get no item.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.Globalization;
using ZensaRo.Persistence;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.QuickSalesReport.DailySalesChart;

public class DailySalesChartRequestHandler : IRequestHandler<DailySalesChartRequest, Response<DailySalesChartResponse>>
{
    private readonly AppDbContext _db;

    public DailySalesChartRequestHandler(AppDbContext db) => _db = db;

    public async Task<Response<DailySalesChartResponse>> Handle(DailySalesChartRequest request, CancellationToken cancellationToken)
    {
        // Any lowercase z becomes a colon and whitespace is trimmed. A null date becomes empty,
        // and an empty string fails every entry in DateFormats.
        var startStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var endStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();

        if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDt) ||
            !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDt))
            return Response<DailySalesChartResponse>.Fail("Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026).");
        startDt = startDt.Date;
        endDt = endDt.Date;

        // A time that is present but cannot be parsed is ignored rather than rejected. A missing
        // end time defaults to 23:59:59.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTs))
            startDt = startDt.Add(startTs);
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTs))
            endDt = endDt.Add(endTs);
        else
            endDt = endDt.Add(new TimeSpan(23, 59, 59));

        // The filter compares full timestamps, so 01.01.2026 to 03.01.2026 with no times covers
        // records from the start of the first through the last tick of the third; the 23:59:59
        // default is widened to that tick.
        var startDate = startDt;
        var endDateInclusive = endDt.TimeOfDay == new TimeSpan(23, 59, 59) ? endDt.Date.AddDays(1).AddTicks(-1) : endDt;

        // A null GenelToplam counts as zero, so a day with only İ/AF rows yields a Total of 0.
        var list = await _db.Fatura
            .Where(f => (f.Silindi == 0 || f.Silindi == null)
                && (f.FaturaTipi == "H" || f.FaturaTipi == "İ")
                && (f.FaturaTuru == "SF" || f.FaturaTuru == "AF")
                && f.KayitTarihi != null
                && f.KayitTarihi.Value >= startDate
                && f.KayitTarihi.Value <= endDateInclusive)
            .GroupBy(f => new { Year = f.KayitTarihi.Value.Year, Month = f.KayitTarihi.Value.Month, Day = f.KayitTarihi.Value.Day })
            .Select(g => new
            {
                g.Key.Year,
                g.Key.Month,
                g.Key.Day,
                Total = g.Where(t => t.FaturaTipi == "H" && t.FaturaTuru == "SF").Sum(t => t.GenelToplam ?? 0),
                ReturnTotal = g.Where(t => t.FaturaTipi == "İ" && t.FaturaTuru == "AF").Sum(t => t.GenelToplam ?? 0)
            })
            .OrderBy(x => x.Year).ThenBy(x => x.Month).ThenBy(x => x.Day)
            .ToListAsync(cancellationToken);

        // Each day's key is rebuilt as a DateTime at midnight.
        var data = list.Select(x => new DailySalesChartItemDto
        {
            RecordDate = new DateTime(x.Year, x.Month, x.Day, 0, 0, 0),
            Total = x.Total,
            ReturnTotal = x.ReturnTotal
        }).ToList();

        return Response<DailySalesChartResponse>.SuccessResult(new DailySalesChartResponse { Data = data });
    }

    private static readonly string[] DateFormats = ["dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"];
    private static readonly string[] TimeFormats = ["HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H"];
    /// <summary>
    /// Tries a general invariant TimeSpan parse first when the text has a colon, so 14:30 gives
    /// 14 h 30 min. It then falls back to the clock formats in TimeFormats, where a bare "14" is
    /// 14:00, and takes the time of day.
    /// </summary>
    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts)) return true;
        if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) { ts = dt.TimeOfDay; return true; }
        ts = default;
        return false;
    }
}
