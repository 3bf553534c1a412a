/*
 * Answers a date-range income query by reading incoming cash register movements and incoming bank
 * movements through the EF Core context, merging them by transaction date and summing their
 * amounts. Handle first calls TryParseRange, which turns the request's date and optional time
 * strings into a start and end or a ready failure response. It then runs the cash query and the
 * two bank queries in separate try blocks. If a query fails with a table-related message, only
 * that source's list becomes empty and the other still runs.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.PreAccounting.Common;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using System.Globalization;

namespace ZensaRo.Application.Features.PreAccounting.IncomeGeneralTotal;

/// <summary>
/// Kasa + Banka hareketlerinden İşletmeye Giren Para Genel Toplamı hesaplar.
/// Tablolar yoksa ilgili liste boş döner.
/// </summary>
public class IncomeGeneralTotalRequestHandler : IRequestHandler<IncomeGeneralTotalRequest, Response<IncomeGeneralTotalResponse>>
{
    private readonly AppDbContext _context;

    public IncomeGeneralTotalRequestHandler(AppDbContext db)
    {
        _context = db;
    }

    /// <summary>
    /// Returns the parse failure unchanged. Otherwise it builds one date-sorted list from three
    /// sources and totals it.
    /// </summary>
    public async Task<Response<IncomeGeneralTotalResponse>> Handle(IncomeGeneralTotalRequest request, CancellationToken cancellationToken)
    {
        if (!TryParseRange(request, out var start, out var end, out var fail))
            return fail!;

        // When end carries the default 23:59:59, the upper bound is the last tick of that day. For
        // example, an end of 05.01.2026 23:59:59 gives 05.01.2026 23:59:59.9999999. Otherwise the
        // parsed end time is kept. The start keeps any parsed time.
        var endCeil = end.TimeOfDay == new TimeSpan(23, 59, 59) ? end.Date.AddDays(1).AddTicks(-1) : end;
        List<IncomeDetailItemDto> kasaItems;
        List<IncomeDetailItemDto> bankaPosItems;
        List<IncomeDetailItemDto> bankaItems;
        try
        {
            // Silindi != true also keeps rows where Silindi is null, and 'G' selects incoming
            // movements. Rows are projected to plain values first so register names can be
            // attached in memory afterwards.
            var kasaRaw = await _context.KasaHareketleri
                .Where(k => k.Silindi != true
                            && k.HareketTipi == 'G'
                            && k.IslemTarihi != null
                            && k.IslemTarihi >= start
                            && k.IslemTarihi <= endCeil)
                .OrderBy(k => k.IslemTarihi)
                .Select(k => new
                {
                    k.KasaID,
                    k.HareketTipi,
                    k.IslemTarihi,
                    k.BelgeNo,
                    k.Aciklama,
                    k.Tutar
                })
                .ToListAsync(cancellationToken);

            var kasaIds = kasaRaw.Where(r => r.KasaID.HasValue).Select(r => r.KasaID!.Value).Distinct().ToList();
            var kasaNames = new Dictionary<int, string>();
            if (kasaIds.Count > 0)
            {
                // This loads every register row that has an id, then keeps only the ids seen in
                // the movements. If an id appears twice, the later name overwrites the earlier
                // one.
                var kasaNameRows = await _context.Kasalar
                    .Where(z => z.KasaID != null)
                    .Select(z => new { z.KasaID, z.KasaIsim })
                    .ToListAsync(cancellationToken);
                foreach (var x in kasaNameRows.Where(x => x.KasaID.HasValue && kasaIds.Contains(x.KasaID.Value)))
                    kasaNames[x.KasaID!.Value] = x.KasaIsim!;
            }

            kasaItems = kasaRaw.Select(k => new IncomeDetailItemDto
            {
                CashRegisterName = k.KasaID != null && kasaNames.TryGetValue(k.KasaID.Value, out var name) ? name : null,
                MovementType = k.HareketTipi?.ToString(),
                TransactionDate = k.IslemTarihi,
                DocumentNo = k.BelgeNo,
                Description = k.Aciklama,
                Amount = k.Tutar
            }).ToList();
        }
        catch (Exception ex) when (ex.Message.Contains("KasaHareketleri", StringComparison.OrdinalIgnoreCase)
                                   || ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
        {
            kasaItems = new List<IncomeDetailItemDto>();
        }

        try
        {
            // Incoming bank movements are split on IslemTipi "Pos": this query takes those rows,
            // and the next query takes the rest with the same date and deletion filters.
            bankaPosItems = await _context.BankaHareketleri
            .Where(b => b.Silindi != true
                        && b.GC == "G"
                        && b.IslemTipi == "Pos"
                        && b.IslemTarihi != null
                        && b.IslemTarihi >= start
                        && b.IslemTarihi <= endCeil)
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

            bankaItems = await _context.BankaHareketleri
            .Where(b => b.Silindi != true
                        && b.GC == "G"
                        && b.IslemTipi != "Pos"
                        && b.IslemTarihi != null
                        && b.IslemTarihi >= start
                        && b.IslemTarihi <= endCeil)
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
        }
        catch (Exception ex) when (ex.Message.Contains("BankaHareketleri", StringComparison.OrdinalIgnoreCase)
                                   || ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
        {
            // Both bank lists are emptied together, so a matching failure in either bank query
            // leaves no bank items at all.
            bankaPosItems = new List<IncomeDetailItemDto>();
            bankaItems = new List<IncomeDetailItemDto>();
        }

        // OrderBy is stable, so movements with equal dates stay in cash, POS, then other-bank
        // order.
        var allItems = kasaItems
            .Concat(bankaPosItems)
            .Concat(bankaItems)
            .OrderBy(i => i.TransactionDate)
            .ToList();

        // A movement with a null amount is listed but counts as zero in the total.
        var total = allItems.Sum(i => i.Amount ?? 0);
        return Response<IncomeGeneralTotalResponse>.SuccessResult(new IncomeGeneralTotalResponse
        {
            Total = total,
            Items = allItems
        });
    }

    /// <summary>
    /// Yields a failure response only when a date does not parse. Time strings that fail to parse
    /// are ignored.
    /// </summary>
    private static bool TryParseRange(IncomeGeneralTotalRequest request,
        out DateTime start, out DateTime end, out Response<IncomeGeneralTotalResponse>? fail)
    {
        fail = null;
        // Lowercase 'z' becomes ':' before trimming. A null date becomes an empty string, which
        // matches no format, so the request fails.
        var startRaw = (request.StartDate?.Replace('z', ':')?.Trim() ?? "").Trim();
        var endRaw = (request.EndDate?.Replace('z', ':')?.Trim() ?? "").Trim();

        if (!DateTime.TryParseExact(startRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
            || !DateTime.TryParseExact(endRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
        {
            // The out parameters must be assigned on every path. This also covers the case where
            // end was never parsed because start had already failed.
            start = end = default;
            fail = Response<IncomeGeneralTotalResponse>.Fail("Geçersiz tarih formatı. Örnek: dd.MM.yyyy (01.01.2026).");
            return false;
        }

        start = start.Date;
        end = end.Date;

        // A missing or unparseable start time leaves the start at midnight.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var st))
            start = start.Add(st);

        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var et))
            end = end.Add(et);
        else
            end = end.Add(new TimeSpan(23, 59, 59));

        return true;
    }

    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        // This tries TimeSpan syntax first when the text has a colon. Otherwise, or if that fails,
        // it falls back to the clock formats and takes the resulting time of day.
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

    /// <summary>
    /// Each date format is tried in turn with invariant culture. Two-digit years use the invariant
    /// calendar's cutoff, so 01.01.26 parses as 2026.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
    private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };
}
