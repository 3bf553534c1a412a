/*
 * Builds the domestic sales report by parsing the request's dates and optional times into a range
 * and reading the matching Fatura rows. It then maps those rows to one item per invoice, one
 * subtotal per day and a grand total. A parse failure returns a failed Response before any query
 * runs.
 */
using System.Globalization;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.QuickSalesReport.DomesticSalesTotal;

public class DomesticSalesTotalRequestHandler : IRequestHandler<DomesticSalesTotalRequest, Response<DomesticSalesTotalResponse>>
{
    private AppDbContext _db;

    public DomesticSalesTotalRequestHandler(AppDbContext db)
    {
        this._db = db;
    }

    /// <summary>
    /// Accepted date layouts, tried in turn by TryParseExact with the invariant culture; two- and
    /// four-digit years both pass.
    /// </summary>
    private static readonly string[] DateFormats = ["dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"];
    private static readonly string[] TimeFormats = ["HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H"];

    /// <summary>
    /// Turns the request strings into a range; on failure, fail holds a ready error response that
    /// Handle returns unchanged.
    /// </summary>
    private static bool TryParseRange(DomesticSalesTotalRequest request, out DateTime start, out DateTime end, out Response<DomesticSalesTotalResponse>? fail)
    {
        fail = null;
        // Each lowercase z becomes a colon before trimming; a null date becomes an empty string,
        // which TryParseExact rejects.
        var startStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var endStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out start) ||
            !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
        {
            start = default;
            end = default;
            fail = Response<DomesticSalesTotalResponse>.Fail(["Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026)."]);
            return false;
        }

        start = start.Date;
        end = end.Date;

        // A blank or unparseable time is ignored without an error, so start stays at midnight and
        // end falls through to 23:59:59.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTs))
            start = start.Add(startTs);
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTs))
            end = end.Add(endTs);
        else
            end = end.Add(new TimeSpan(23, 59, 59));

        return true;
    }

    /// <summary>
    /// TimeSpan.TryParse runs first when the text has a colon, so inputs like 7:30 or 1.02:00:00
    /// pass; otherwise the clock formats are tried (a bare "14" is 14:00) and only the time of day
    /// is kept.
    /// </summary>
    private static bool TryParseTime(string time, out TimeSpan ts)
    {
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

    public async Task<Response<DomesticSalesTotalResponse>> Handle(DomesticSalesTotalRequest request, CancellationToken cancellationToken)
    {
        if (!TryParseRange(request, out var start, out var end, out var fail))
            return fail!;

        // The query's upper bound is the last tick of the end time's second, e.g.
        // 05.01.2026 14:00 gives 05.01.2026 14:00:00.9999999.
        var endCeil = end.AddSeconds(1).AddTicks(-1);
        decimal total = 0;

        try
        {
            // Reads rows not marked Silindi, with FaturaTipi H and FaturaTuru SF, not
            // FaturasiIptal, and with a non-null KayitTarihi in range, sorted by that date.
            var invoiceList = await _db.Fatura
                .Where(f => (f.Silindi == 0 || f.Silindi == null)
                    && (f.FaturaTipi == "H")
                    && f.FaturaTuru == "SF"
                    && f.FaturasiIptal != true
                    && f.KayitTarihi != null
                    && f.KayitTarihi >= start
                    && f.KayitTarihi <= endCeil)
                .OrderBy(f => f.KayitTarihi)
                .Select(f => new { f.KayitTarihi, f.FaturaNo, f.CariIsim, f.GenelToplam })
                .ToListAsync(cancellationToken);

            var items = invoiceList.Select(f => new IncomeDetailItemDto
            {
                TransactionDate = f.KayitTarihi,
                DocumentNo = f.FaturaNo,
                Description = f.CariIsim,
                Amount = f.GenelToplam
            }).ToList();

            // A null GenelToplam counts as zero in the total but stays a null Amount in Items.
            total = invoiceList.Sum(f => f.GenelToplam ?? 0);

            // Groups by calendar day, safe to dereference because the filter excludes null dates;
            // e.g. 100 and 50 on one day give a Tutar of 150.
            var data = invoiceList
                .GroupBy(f => f.KayitTarihi!.Value.Date)
                .Select(g => new DayEndReportItemDto
                {
                    Tarih = g.Key,
                    Aciklama = "Yurtiçi satış toplamı",
                    Tutar = g.Sum(f => f.GenelToplam ?? 0)
                })
                .OrderBy(x => x.Tarih)
                .ToList();

            return Response<DomesticSalesTotalResponse>.SuccessResult(new DomesticSalesTotalResponse { Data = data, Total = total, Items = items });
        }
        catch (Exception ex) when (ex.Message.Contains("Fatura", StringComparison.OrdinalIgnoreCase) || ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
        {
            // Reached only when the exception message mentions Fatura or Invalid object name; this
            // path returns empty lists as a success, and any other exception propagates.
            return Response<DomesticSalesTotalResponse>.SuccessResult(new DomesticSalesTotalResponse
            {
                Data = new List<DayEndReportItemDto>(),
                Total = total,
                Items = new List<IncomeDetailItemDto>()
            });
        }
    }
}
