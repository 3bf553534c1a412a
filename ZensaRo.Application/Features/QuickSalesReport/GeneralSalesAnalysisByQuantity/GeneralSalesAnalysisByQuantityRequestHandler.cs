/*
 * Answers a MediatR request with the twenty stock items whose summed sale quantity is largest
 * within a date window. Handle turns the request's date strings into start and end DateTime
 * values, optionally refines them with time strings through TryParseTime, then runs one EF Core
 * query. That query filters stock movements, groups them by StokID, looks up each item's name and
 * sorts by the summed Miktar. Bad dates return a failed Response rather than throwing, while
 * unparsable times are silently ignored.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByQuantity;

/// <summary>
/// Handler for general sales analysis by quantity request.
/// </summary>
public class GeneralSalesAnalysisByQuantityRequestHandler : IRequestHandler<GeneralSalesAnalysisByQuantityRequest, Response<GeneralSalesAnalysisByQuantityResponse>>
{
    private readonly AppDbContext _db;



    /// <summary>
    /// Initializes a new instance of <see cref="GeneralSalesAnalysisByQuantityRequestHandler"/>.
    /// </summary>
    public GeneralSalesAnalysisByQuantityRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    /// <inheritdoc/>
    public async Task<Response<GeneralSalesAnalysisByQuantityResponse>> Handle(GeneralSalesAnalysisByQuantityRequest request, CancellationToken cancellationToken)
    {
        // Every lowercase z becomes a colon and surrounding whitespace is trimmed; a null date
        // becomes an empty string, which matches no format and so fails below.
        var startRaw = request.StartDate?.Replace("z", ":")?.Trim() ?? string.Empty;
        var endRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? string.Empty;

        if (!DateTime.TryParseExact(startRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start) ||
            !DateTime.TryParseExact(endRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
        {
            return Response<GeneralSalesAnalysisByQuantityResponse>.Fail("Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026).");
        }

        // The query compares both bounds strictly, so a record stamped exactly at start or end is
        // left out.
        start = start.Date;
        end = end.Date;

        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTs))
            start = start.Add(startTs);
        // A missing or unparsable end time makes the window run to the last second of the end
        // date, e.g. 05.03.2026 becomes 05.03.2026 23:59:59; an unparsable start time leaves start
        // at midnight.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTs))
            end = end.Add(endTs);
        else
            end = end.Add(new TimeSpan(23, 59, 59));

        // Aggregate by StokID for grouping
        var resultData = await _db.StokHareketleri
            .Where(c => c.Silindi != true
                && (c.GC == "C") 
                && (c.Tip == "SF")
                && (c.Iskonto1 == null || c.Iskonto1 != 100)
                && c.KayitTarihi != null
                && c.KayitTarihi > start && c.KayitTarihi < end)
            .GroupBy(c => c.StokID)
            .Select(g => new GeneralSalesAnalysisByQuantityItemDto
            {
                StockName = _db.Stoklar
                            .Where(s => s.StokID == g.Key)
                            .Select(s => s.StokIsim)
                            .FirstOrDefault(),
                Total = g.Sum(t => t.Miktar ?? 0),
            })
            .OrderByDescending(c => c.Total)
            .Take(20)
            .ToListAsync(cancellationToken);

        var result = new GeneralSalesAnalysisByQuantityResponse
        {
            Data= resultData
        };


        // A window with no matching sales still succeeds, with an empty Data list.
        return Response<GeneralSalesAnalysisByQuantityResponse>.SuccessResult(result);
    }

    /// <summary>
    /// Tried in this order; two-digit years, ISO dashes and slashes are accepted besides the dotted
    /// form named in the error message.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
    private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        // TimeSpan.TryParse goes first for text with a colon, so it also accepts a day part such as
        // 1.02:00:00, which moves the bound past its date; the exact formats catch the rest, so a
        // bare "14" is 14:00.
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts)) return true;
        if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) { ts = dt.TimeOfDay; return true; }
        ts = default;
        return false;
    }
}
