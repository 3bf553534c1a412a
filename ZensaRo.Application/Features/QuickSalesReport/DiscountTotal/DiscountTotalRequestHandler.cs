/*
 * Builds the discount report from a validated request. TryParseRange turns the strings into a
 * start and end, and a failed parse returns its Fail response before the database is touched.
 * Handle then loads the Fatura rows with AltIskonto above zero in the window, ordered by
 * KayitTarihi. From that one list it derives the grand total, the per-day sums and the per-invoice
 * items, all in date order.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

namespace ZensaRo.Application.Features.QuickSalesReport.DiscountTotal;

public class DiscountTotalRequestHandler : IRequestHandler<DiscountTotalRequest, Response<DiscountTotalResponse>>
{
    private readonly AppDbContext _db;

    public DiscountTotalRequestHandler(AppDbContext db) => _db = db;

    public async Task<Response<DiscountTotalResponse>> Handle(DiscountTotalRequest request, CancellationToken cancellationToken)
    {
        if (!TryParseRange(request, out var start, out var end, out var fail))
            return fail!;
        // The upper bound is the parsed end time; the 23:59:59 default is widened to the last
        // tick of end's calendar day, for example 05.01.2026 23:59:59.9999999.
        var endCeil = end.TimeOfDay == new TimeSpan(23, 59, 59) ? end.Date.AddDays(1).AddTicks(-1) : end;

        decimal total = 0;
        try
        {
            // The filter, which treats a null AltIskonto as zero and skips deleted and cancelled
            // invoices, runs in the database, so only discounted rows are loaded.
            var discounts = await _db.Fatura
                .Where(f => (f.Silindi == 0 || f.Silindi == default(int?)) && f.FaturasiIptal != true && f.KayitTarihi != null && f.KayitTarihi >= start && f.KayitTarihi <= endCeil
                    && (f.AltIskonto ?? 0) > 0)
                .OrderBy(f => f.KayitTarihi)
                .Select(f => new { f.KayitTarihi, f.FaturaNo, AltIskonto = f.AltIskonto })
                .ToListAsync(cancellationToken);

            total = discounts.Sum(f => f.AltIskonto ?? 0);
            // A day with no discounted invoice is absent from Data rather than listed with zero.
            var grouped = discounts
                .GroupBy(f => f.KayitTarihi!.Value.Date)
                .Select(g => new DayEndReportItemDto
                {
                    Tarih = g.Key,
                    Aciklama = "İndirim toplam",
                    Tutar = g.Sum(f => f.AltIskonto ?? 0)
                })
                .OrderBy(x => x.Tarih)
                .ToList();
            var items = discounts.Select(f => new IncomeDetailItemDto { TransactionDate = f.KayitTarihi, DocumentNo = f.FaturaNo, Amount = f.AltIskonto }).ToList();
            return Response<DiscountTotalResponse>.SuccessResult(new DiscountTotalResponse { Data = grouped, Total = total, Items = items });
        }
        catch (Exception ex) when (ex.Message.Contains("Fatura", StringComparison.OrdinalIgnoreCase) || ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
        {
            // Only errors whose message mentions Fatura or an invalid object name reach this point
            // and give an empty successful report; any other exception propagates.
            return Response<DiscountTotalResponse>.SuccessResult(new DiscountTotalResponse { Data = new List<DayEndReportItemDto>(), Total = 0, Items = new List<IncomeDetailItemDto>() });
        }
    }

    /// <summary>
    /// The formats are tried against the invariant culture, and two-digit years such as "1.1.26"
    /// match d.M.yy.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

    private static bool TryParseRange(DiscountTotalRequest request, out DateTime start, out DateTime end, out Response<DiscountTotalResponse>? fail)
    {
        fail = null;
        // Each lowercase z becomes a colon before parsing, and a null date becomes empty and so
        // fails.
        var startNorm = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var endNorm = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        if (!DateTime.TryParseExact(startNorm, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out start) ||
            !DateTime.TryParseExact(endNorm, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
        {
            start = default;
            end = default;
            fail = Response<DiscountTotalResponse>.Fail(new[] { "Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026)." });
            return false;
        }
        start = start.Date;
        end = end.Date;
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTs))
            start = start.Add(startTs);
        // A missing or unparseable end time falls back to 23:59:59.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTs))
            end = end.Add(endTs);
        else
            end = end.Add(new TimeSpan(23, 59, 59));
        return true;
    }

    private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        // TimeSpan.TryParse is tried first when the text has a colon (it reads a bare "14" as 14
        // days); the exact formats handle the rest and keep just the time of day.
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
            return true;
        if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
        {
            ts = dt.TimeOfDay;
            return true;
        }
        ts = default;
        return false;
    }
}
