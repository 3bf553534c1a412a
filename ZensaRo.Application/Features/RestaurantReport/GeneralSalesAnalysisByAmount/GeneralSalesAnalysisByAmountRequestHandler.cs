/*
 * Turns string dates and optional times from the request into one inclusive time window, then runs
 * a single grouped database query and returns up to twenty totals. Handle validates in order:
 * dates first, then times through NormalizeTime. Each failure returns a Fail response before any
 * query runs, so the database is only touched with a valid window.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Stock; 
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

namespace ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByAmount;

public class GeneralSalesAnalysisByAmountRequestHandler
    : IRequestHandler<
        GeneralSalesAnalysisByAmountRequest,
        Response<GeneralSalesAnalysisByAmountResponse>>
{
    private readonly AppDbContext _db;

    public GeneralSalesAnalysisByAmountRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    /// <summary>
    /// TryParseExact tries these patterns in order with the invariant culture, so day-first input
    /// such as "10.01.2025" means 10 January.
    /// </summary>
    private static readonly string[] DateFormats =
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy",
        "yyyy-MM-dd", "dd/MM/yyyy"
    };

    public async Task<Response<GeneralSalesAnalysisByAmountResponse>> Handle(
        GeneralSalesAnalysisByAmountRequest request,
        CancellationToken cancellationToken)
    {
        // String özellikle null deneyebileceğimiz için null koalasence ile defaul olarak boş sting atıyorum.
        string startInput = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        string endInput = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

        // Both dates must match a pattern, and an empty string matches none, so a missing date
        // also ends here.
        if (!DateTime.TryParseExact(startInput, DateFormats, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var parsedStart) ||
            !DateTime.TryParseExact(endInput, DateFormats, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var parsedEnd))
        {
            return Response<GeneralSalesAnalysisByAmountResponse>.Fail(
                "Invalid date format. Example: 10.01.2025 or 2025-01-10");
        }

        // Any time of day in the date strings is dropped; times come only from StartTime and
        // EndTime.
        var startDate = parsedStart.Date;
        var endDateOnly = parsedEnd.Date;

        var startTime = !string.IsNullOrWhiteSpace(request.StartTime)
            ? NormalizeTime(request.StartTime)
            : null;

        var endTime = !string.IsNullOrWhiteSpace(request.EndTime)
            ? NormalizeTime(request.EndTime)
            : null;

        // NormalizeTime returns null when parsing fails, so a null result for non-blank input
        // means the format was bad.
        if (startTime == null && !string.IsNullOrWhiteSpace(request.StartTime))
            return Response<GeneralSalesAnalysisByAmountResponse>
                .Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");

        if (endTime == null && !string.IsNullOrWhiteSpace(request.EndTime))
            return Response<GeneralSalesAnalysisByAmountResponse>
                .Fail("Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59).");

        DateTime filterStart;
        DateTime filterEnd;

        // The given times are used only when at least one is set and the two differ; for example,
        // both set to 08:00 falls back to whole days. With start 10.01.2025 08:00 and no end time,
        // the window runs from 10.01 08:00 to 12.01 23:59:59.9999999 for an end date of 12.01.
        if ((startTime != null || endTime != null) && startTime != endTime)
        {
            filterStart = startDate.Add(startTime ?? TimeSpan.Zero);
            filterEnd = endDateOnly.Add(endTime ?? TimeSpan.FromDays(1).Subtract(TimeSpan.FromTicks(1)));
        }
        else
        {
            filterStart = startDate;
            // One tick before the next midnight lets the inclusive <= comparison cover the whole
            // last day.
            filterEnd = endDateOnly.AddDays(1).AddTicks(-1);
        }

        var salesQuery = _db.StokHareketleri
            .Where(c =>
                c.Silindi != true &&
                c.GC == "C" &&
                c.Tip == "SF" &&
                (c.Iskonto1 == 0 || c.Iskonto1 == null) &&  
                c.KayitTarihi != null &&
                c.KayitTarihi.Value >= filterStart &&
                c.KayitTarihi.Value <= filterEnd)
            .GroupBy(c => c.StokID);

        
        // The stock name is looked up by a correlated subquery and is null when no stock row
        // matches. A null quantity or price counts as 0, and the order among equal totals is not
        // fixed by the query.
        var data = await salesQuery
            .Select(g => new GeneralSalesAnalysisByAmountItemDto
            {
                StockName = _db.Stoklar
                                .Where(s => (int?)s.StokID == g.Key)
                                .Select(s => s.StokIsim)
                                .FirstOrDefault(),

                Total = g.Sum(t => (t.Miktar ?? 0m) * (t.Fiyat ?? 0m))
            })
            .OrderByDescending(c => c.Total)
            .Take(20)
            .ToListAsync(cancellationToken);

        return Response<GeneralSalesAnalysisByAmountResponse>.SuccessResult(
            new GeneralSalesAnalysisByAmountResponse
            {
                Data = data
            }
        );
    }

    /// <summary>
    /// Tries the invariant culture first, then the current culture, and returns null for blank
    /// input or when both attempts fail.
    /// </summary>
    private static TimeSpan? NormalizeTime(string time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;

        time = time.Trim();
        if (int.TryParse(time, NumberStyles.None, CultureInfo.InvariantCulture, out _)) time += ":00";

        if (!TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out var ts))
        {
            return TimeSpan.TryParse(time, out ts) ? ts : null;
        }

        return ts;
    }
}
