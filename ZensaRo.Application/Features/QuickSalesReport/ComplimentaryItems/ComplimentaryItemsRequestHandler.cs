/*
 * Builds a report of fully discounted stock movement lines within a date and time window. Handle
 * parses the request's date strings into start and end bounds, then refines them with optional
 * times through TryParseTime. It joins stock movements to their invoices by the movement's UstID,
 * filters and projects them into DTOs, and sums their amounts. Any unparseable date returns a
 * failed Response instead of querying.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.QuickSalesReport.ComplimentaryItems;

public class ComplimentaryItemsRequestHandler : IRequestHandler<ComplimentaryItemsRequest, Response<ComplimentaryItemsResponse>>
{
    /// <summary>
    /// Dates must match one of these exactly under the invariant culture, so "31.1.26" and
    /// "2026-01-31" both parse.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
    private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

    private AppDbContext _context;

    public ComplimentaryItemsRequestHandler(AppDbContext db)
    {
        _context = db;
    }

    public async Task<Response<ComplimentaryItemsResponse>> Handle(ComplimentaryItemsRequest request, CancellationToken cancellationToken)
    {
        // A null date becomes an empty string, which matches no format, so a missing date fails.
        // Any lowercase "z" is turned into ":" first.
        var startDateStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var endDateStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();

        if (!DateTime.TryParseExact(startDateStr, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var start) ||
            !DateTime.TryParseExact(endDateStr, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var end))
        {
            return Response<ComplimentaryItemsResponse>.Fail("Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026).");
        }

        // Any time of day is dropped, so only StartTime and EndTime set the time part.
        start = start.Date;
        end = end.Date;

        // A missing or unparseable start time is ignored silently, leaving the start at midnight.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTs))
        {
            start = start.Add(startTs);
        }

        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTs))
        {
            end = end.Add(endTs);
        }
        else
        {
            // A missing or unparseable end time is treated alike: 31.01.2026 becomes 31.01.2026
            // 23:59:59.
            end = end.Add(new TimeSpan(23, 59, 59));
        }

        // Both bounds are exclusive, so a record at exactly the start or end instant is left out.
        // Rows with Silindi null still pass.
        var query = _context.StokHareketleri
            .Join(_context.Fatura, c => c.UstID, f => f.FaturaID,
                (c, f) => new { c, f })
            .Where(x => x.c.Silindi != true
                     && x.f.FaturaTipi == "H"
                     && x.f.FaturaTuru == "SF"
                     && x.c.Iskonto1 == 100
                     && x.f.KayitTarihi != null
                     && x.f.KayitTarihi > start
                     && x.f.KayitTarihi < end)
            .Select(x => new ComplimentaryItemsItemDto
            {
                InvoiceId = x.f.FaturaID,
                StockName = x.c.StokIsim,
                Price = x.c.Fiyat,
                Quantity = x.c.Miktar,
                Amount = x.c.Tutar,
                RecordedBy = x.f.KayitYapanKullanici,
                RecordDate = x.f.KayitTarihi,
                ComplimentaryReason = "",
                ComplimentaryBy = x.f.KayitYapanKullanici,
                ComplimentaryDate = x.f.KayitTarihi
            });

        var list = await query.ToListAsync(cancellationToken);
        // Null amounts count as zero, and an empty list gives a total of 0.
        decimal total = list.Sum(x => x.Amount ?? 0);

        var data = new ComplimentaryItemsResponse { Total = total, Items = list };
        return Response<ComplimentaryItemsResponse>.SuccessResult(data);
    }

    /// <summary>
    /// TimeSpan parsing is tried first when the text has a colon, then the DateTime formats (a
    /// bare "14" is 14:00), keeping only the time of day.
    /// </summary>
    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        if (time.Contains(':') && TimeSpan.TryParse(time, System.Globalization.CultureInfo.InvariantCulture, out ts))
            return true;
        if (DateTime.TryParseExact(time, TimeFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dt))
        {
            ts = dt.TimeOfDay;
            return true;
        }
        ts = default;
        return false;
    }
}
