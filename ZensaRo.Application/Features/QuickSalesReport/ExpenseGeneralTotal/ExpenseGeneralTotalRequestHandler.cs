/*
 * Returns the outgoing-money total for the quick sales report. It parses the start and end dates
 * and optional times, then reads outgoing cash register movements and bank movements in that
 * range. Cash register rows get their register name from a lookup built only for the register IDs
 * found. Each table is read in its own try block, so a table-related failure empties only that
 * source. Both lists are merged, sorted by date and summed.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using ZensaRo.Domain.Entities.Bank;
using ZensaRo.Domain.Entities.Case;
using System.Globalization;

namespace ZensaRo.Application.Features.QuickSalesReport.ExpenseGeneralTotal;

public class ExpenseGeneralTotalRequestHandler : IRequestHandler<ExpenseGeneralTotalRequest, Response<ExpenseGeneralTotalResponse>>
{
    /// <summary>
    /// Dates are parsed exactly with the invariant culture, so 31.01.2026, 1.1.26, 2026-01-31 and
    /// 31/01/2026 are accepted but 31-01-2026 is not.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
    /// <summary>
    /// These are fallback clock formats, used by TryParseTime only when TimeSpan parsing fails or
    /// is skipped because the text has no colon.
    /// </summary>
    private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };
    private AppDbContext _db;

    public ExpenseGeneralTotalRequestHandler(AppDbContext db) => _db = db;

    public async Task<Response<ExpenseGeneralTotalResponse>> Handle(ExpenseGeneralTotalRequest request, CancellationToken cancellationToken)
    {
        // When a date is bad, the failure response built by TryParseRange is returned and no query
        // runs.
        if (!TryParseRange(request, out var start, out var end, out var fail))
            return fail!;

        // Use the requested end time; when it is the 23:59:59 default, set endCeil to the last tick of the end day so the entire end day is included
        var endCeil = end.TimeOfDay == new TimeSpan(23, 59, 59) ? end.Date.AddDays(1).AddTicks(-1) : end;

        List<IncomeDetailItemDto> kasaItems;
        List<IncomeDetailItemDto> bankaItems;
        // Because of the catch filter below, an empty list comes only from exceptions whose
        // message names this table or contains "Invalid object name". Any other exception leaves
        // the handler.
        try
        {
            // Only Tediye (C) movements are taken from KasaHareketleri.
            var kasaH = await _db.KasaHareketleri
                .Where(k => k.Silindi != true && k.HareketTipi == 'C' && k.IslemTarihi != null && k.IslemTarihi >= start && k.IslemTarihi <= endCeil)
                .OrderBy(k => k.IslemTarihi)
                .Select(k => new { k.KasaID, k.HareketTipi, k.IslemTarihi, k.BelgeNo, k.Aciklama, k.Tutar })
                .ToListAsync(cancellationToken);
            // Null register IDs are left out here, so those movements later get no register name.
            var kasaIds = kasaH.Where(r => r.KasaID.HasValue).Select(r => r.KasaID!.Value).Distinct().ToList();
            var kasaNames = new Dictionary<int, string>();
            // The register table is not queried at all when no movement carries a register ID.
            if (kasaIds.Count > 0)
            {
                // All registers with an ID are loaded, then matched in memory against kasaIds.
                var kasalar = await _db.Kasalar.Where(z => z.KasaID != null).Select(z => new { z.KasaID, z.KasaIsim }).ToListAsync(cancellationToken);
                foreach (var x in kasalar.Where(x => x.KasaID != null && kasaIds.Contains(x.KasaID!.Value)))
                    kasaNames[x.KasaID!.Value] = x.KasaIsim;
            }
            // The register name is null when the ID is missing or not in the lookup. MovementType
            // is the movement-type char as text, so "C" here.
            kasaItems = kasaH.Select(k => new IncomeDetailItemDto
            {
                CashRegisterName = k.KasaID != null && kasaNames.TryGetValue(k.KasaID.Value, out var n1) ? n1 : null,
                MovementType = k.HareketTipi?.ToString(),
                TransactionDate = k.IslemTarihi,
                DocumentNo = k.BelgeNo,
                Description = k.Aciklama,
                Amount = k.Tutar
            }).ToList();
        }
        catch (Exception ex) when (ex.Message.Contains("KasaHareketleri", StringComparison.OrdinalIgnoreCase) || ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
            { kasaItems = new List<IncomeDetailItemDto>(); }
        try
        {
            // Bank outflows are selected by GC equal to "C" and projected inside the query, so
            // they never have a register name.
            var bankaH = await _db.BankaHareketleri
                .Where(b => b.Silindi != true && b.GC == "C" && b.IslemTarihi != null && b.IslemTarihi >= start && b.IslemTarihi <= endCeil)
                .OrderBy(b => b.IslemTarihi)
                .Select(b => new IncomeDetailItemDto
                {
                    CashRegisterName = null,
                    MovementType = b.IslemTipi,
                    TransactionDate = b.IslemTarihi,
                    DocumentNo = b.BelgeNo,
                    Description = b.Aciklama,
                    Amount = b.Tutar
                })
                .ToListAsync(cancellationToken);
            bankaItems = bankaH;
        }
        catch (Exception ex) when (ex.Message.Contains("BankaHareketleri", StringComparison.OrdinalIgnoreCase) || ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
            { bankaItems = new List<IncomeDetailItemDto>(); }

        // OrderBy is a stable sort, so rows with the same date keep cash register items ahead of
        // bank items.
        var items = kasaItems.Concat(bankaItems).OrderBy(i => i.TransactionDate).ToList();
        // Null amounts count as zero, so amounts 100, null and 50 give a total of 150.
        var total = items.Sum(i => i.Amount ?? 0);
        return Response<ExpenseGeneralTotalResponse>.SuccessResult(new ExpenseGeneralTotalResponse { Total = total, Items = items });
    }

    private static bool TryParseRange(ExpenseGeneralTotalRequest request, out DateTime start, out DateTime end, out Response<ExpenseGeneralTotalResponse>? fail)
    {
        fail = null;
        // Every lowercase z becomes a colon. A null date becomes empty text, which then fails
        // parsing.
        var startDateStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var endDateStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out start) ||
            !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
        {
            start = default;
            end = default;
            fail = Response<ExpenseGeneralTotalResponse>.Fail(new[] { "Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026)." });
            return false;
        }
        start = start.Date;
        end = end.Date;
        // A missing or unparsable StartTime leaves the start at midnight. For example, 01.01.2026
        // with 08:30 starts at 01.01.2026 08:30.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime!.Trim(), out var startTs))
            start = start.Add(startTs);
        // Without a usable EndTime, the end is 23:59:59 of the end day.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime!.Trim(), out var endTs))
            end = end.Add(endTs);
        else
            end = end.Add(new TimeSpan(23, 59, 59));
        return true;
    }

    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        // TimeSpan parsing is tried first when the text has a colon. Otherwise, or if it fails, the
        // clock formats are tried through DateTime, and only the time of day is kept.
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts)) return true;
        if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
        {
            ts = dt.TimeOfDay;
            return true;
        }
        ts = default;
        return false;
    }
}
