/*
 * Builds a top-twenty sales list for a date range. Dates are parsed against fixed layouts and
 * optional times are added. The stock movement rows inside the range are grouped by StokID and
 * summed. An unreadable date returns a failed Response, but an unreadable time is simply ignored.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using ZensaRo.Domain.Entities.Stock;

namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByAmount;

public class GeneralSalesAnalysisByAmountRequestHandler
    : IRequestHandler<GeneralSalesAnalysisByAmountRequest, Response<GeneralSalesAnalysisByAmountResponse>>
{
    private AppDbContext _context;

    public GeneralSalesAnalysisByAmountRequestHandler(AppDbContext db)
    {
        this._context = db;
    }

    /// <summary>
    /// Date layouts tried with the invariant culture; none carries a time, so any time must arrive
    /// through StartTime or EndTime.
    /// </summary>
    static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"
    };

    static readonly string[] TimeFormats = new[]
    {
        "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H"
    };

    public async Task<Response<GeneralSalesAnalysisByAmountResponse>> Handle(
        GeneralSalesAnalysisByAmountRequest request,
        CancellationToken cancellationToken)
    {
        // Every lowercase z becomes a colon, and a null date becomes an empty string, which then
        // fails parsing.
        string startStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        string endStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();

        if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start) ||
            !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
        {
            return Response<GeneralSalesAnalysisByAmountResponse>.Fail(new[] { "Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026)." });
        }

        start = start.Date;
        end = end.Date;
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTs))
        {
            start = start.Add(startTs);
        }
        // With no readable end time, the end moves to 23:59:59, so 31.01.2026 becomes 31.01.2026
        // 23:59:59; a missing start time leaves start at midnight.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTs))
        {
            end = end.Add(endTs);
        }
        else
        {
            end = end.Add(new TimeSpan(23, 59, 59));
        }

        // Both bounds are exclusive, so a row stamped exactly at start or end is left out; rows
        // with Silindi true or Iskonto1 of 100 are skipped.
        var data = await (from c in _context.StokHareketleri
                          where c.Silindi != true && c.GC == "C" && c.Tip == "SF"
                                && (c.Iskonto1 == null || c.Iskonto1 != (decimal?)100)
                                && c.KayitTarihi != null && c.KayitTarihi > start && c.KayitTarihi < end
                          group c by c.StokID into g
                          select new GeneralSalesAnalysisByAmountItemDto
                          {
                              // Name of the first matching Stoklar row, or null if there is none;
                              // a missing IndirimliTutar counts as zero in Total.
                              StockName = _context.Stoklar
                                  .Where(s => s.StokID == g.Key)
                                  .Select(s => s.StokIsim)
                                  .FirstOrDefault(),
                              Total = g.Sum(t => t.IndirimliTutar ?? 0)
                          })
            .OrderByDescending(c => c.Total)
            .Take(20)
            .ToListAsync(cancellationToken);

        return Response<GeneralSalesAnalysisByAmountResponse>.SuccessResult(
            new GeneralSalesAnalysisByAmountResponse { Data = data });
    }

    /// <summary>
    /// Tries general TimeSpan parsing first when the text has a colon, then the fixed TimeFormats
    /// layouts (a bare "14" is 14:00), keeping only the time of day.
    /// </summary>
    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
        {
            return true;
        }

        if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
        {
            ts = dt.TimeOfDay;
            return true;
        }
        ts = default;
        return false;
    }
}
