/*
 * Lists all payment movements from the cash register movement table and the bank movement table
 * whose transaction date falls in the requested period, and returns them with their summed amount.
 * Handle first validates the request through TryParseRange, which uses TryParseTime for the
 * optional times. It then runs one query per table, each inside its own filtered catch, so an
 * error naming a missing table yields an empty list for that source only. Cash register names are
 * looked up separately and joined in memory. The two lists are then merged by date and totalled.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.PreAccounting.Common;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using System.Globalization;

namespace ZensaRo.Application.Features.PreAccounting.ExpenseGeneralTotal;

// KasaHareketleri ve BankaHareketleri tablolarýndan hareket tipi C (Ödeme)
// olan kayýtlarý listeler ve toplam tutarý hesaplar.
public class ExpenseGeneralTotalRequestHandler : IRequestHandler<ExpenseGeneralTotalRequest, Response<ExpenseGeneralTotalResponse>>
{
    /// <summary>
    /// Accepted date layouts. TryParseExact accepts the first one that matches the whole string, so
    /// "01.02.2026" is read day-first as 1 February 2026.
    /// </summary>
    private static readonly string[] DateFormats =
    {
        "dd.MM.yyyy",
        "d.M.yyyy",
        "dd.MM.yy",
        "d.M.yy",
        "yyyy-MM-dd",
        "dd/MM/yyyy"
    };

    /// <summary>
    /// Fallback layouts for TryParseTime, tried when TimeSpan.TryParse is skipped or rejects the input.
    /// </summary>
    private static readonly string[] TimeFormats =
    {
        "HH:mm:ss",
        "HH:mm",
        "H:mm:ss",
        "H:mm",
        "HH",
        "%H"
    };

    /// <summary>
    /// Injected context shared by the cash register, register name and bank queries within one
    /// Handle call.
    /// </summary>
    private AppDbContext db;

    public ExpenseGeneralTotalRequestHandler(AppDbContext db)
    {
        this.db = db;
    }

    /// <summary>
    /// Returns the parse failure unchanged when the dates are invalid. Otherwise it returns a
    /// success response that may hold an empty item list and a total of 0.
    /// </summary>
    public async Task<Response<ExpenseGeneralTotalResponse>> Handle(ExpenseGeneralTotalRequest request, CancellationToken cancellationToken)
    {
        if (!TryParseRange(request, out DateTime start, out DateTime end, out Response<ExpenseGeneralTotalResponse>? fail))
        {
            return fail!;
        }

        // Hareket tipi C = Ödeme.
        const char odemeTipi = 'C';
        // The ceiling is end itself, except that an end time of 23:59:59 is widened to the last
        // tick of the end day. For example, an end of 05.01.2026 14:00 stays 05.01.2026 14:00,
        // while start keeps any parsed start time.
        var endCeil = end.TimeOfDay == new TimeSpan(23, 59, 59) ? end.Date.AddDays(1).AddTicks(-1) : end;

        // Kasa hareketleri: sadece var olan kayýtlar ele alýnýyor.
        List<IncomeDetailItemDto> kasaItems;
        // The catch filter matches only messages naming the table or "Invalid object name". Any
        // other exception, including cancellation, propagates out of Handle.
        try
        {
            // Rows flagged as deleted and rows with no transaction date are excluded. Rows whose
            // deleted flag is null are kept, because the filter tests != true.
            var rawKasa = await db.KasaHareketleri
                .Where(k => k.Silindi != true
                    && k.HareketTipi == odemeTipi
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

            // Distinct register ids from the fetched rows. Rows without an id later get a null
            // register name.
            var kasaIds = rawKasa
                .Where(r => r.KasaID.HasValue)
                .Select(r => r.KasaID!.Value)
                .Distinct()
                .ToList();

            var kasaNames = new Dictionary<int, string?>();
            if (kasaIds.Count > 0)
            {
                // Every register row with an id is loaded, then filtered in memory against
                // kasaIds. A duplicate id keeps the name from the last row read.
                var kasaMeta = await db.Kasalar
                    .Where(z => z.KasaID != null)
                    .Select(z => new { z.KasaID, z.KasaIsim })
                    .ToListAsync(cancellationToken);

                foreach (var z in kasaMeta!)
                {
                    if (z.KasaID.HasValue && kasaIds.Contains(z.KasaID.Value))
                    {
                        kasaNames[z.KasaID.Value] = z.KasaIsim;
                    }
                }
            }

            // A register id with no matching register row also yields a null name. The movement
            // type char 'C' becomes the string "C".
            kasaItems = rawKasa.Select(k => new IncomeDetailItemDto
            {
                CashRegisterName = k.KasaID.HasValue
                    ? kasaNames!.TryGetValue(k.KasaID.Value, out var kasaName)
                        ? kasaName
                        : null
                    : null,
                MovementType = k.HareketTipi.HasValue ? k.HareketTipi.Value.ToString() : null,
                TransactionDate = k.IslemTarihi,
                DocumentNo = k.BelgeNo,
                Description = k.Aciklama,
                Amount = k.Tutar
            }).ToList()!;
        }
        catch (Exception ex) when (ex.Message.Contains("KasaHareketleri", StringComparison.OrdinalIgnoreCase) ||
                                   ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
        {
            // Tablo yoksa boþ liste dön
            kasaItems = new List<IncomeDetailItemDto>();
        }

        // Banka hareketleri: varolan tablodan çek
        List<IncomeDetailItemDto> bankItems;
        try
        {
            // Bank rows are selected by the string column GC equal to "C". MovementType carries
            // the bank transaction type, not that direction code.
            bankItems = await db.BankaHareketleri
                .Where(b => b.Silindi != true
                    && b.GC == "C"
                    && b.IslemTarihi != null
                    && b.IslemTarihi >= start
                    && b.IslemTarihi <= endCeil)
                .OrderBy(b => b.IslemTarihi)
                .Select(b => new IncomeDetailItemDto
                {
                    CashRegisterName = null, // Banka hareketlerinde kasa adý yok
                    MovementType = b.IslemTipi,
                    TransactionDate = b.IslemTarihi,
                    DocumentNo = b.BelgeNo,
                    Description = b.Aciklama,
                    Amount = b.Tutar
                })
                .ToListAsync(cancellationToken);
        }
        catch (Exception ex) when (ex.Message.Contains("BankaHareketleri", StringComparison.OrdinalIgnoreCase) ||
                                   ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
        {
            // Tablo yoksa boþ liste dön
            bankItems = new List<IncomeDetailItemDto>();
        }

        // OrderBy is a stable sort, so on equal dates cash register items stay ahead of bank
        // items, each in its query order.
        var items = kasaItems.Concat(bankItems!)
            .OrderBy(i => i.TransactionDate)
            .ToList();

        // Null amounts count as 0. An empty list gives 0.
        var total = items.Sum(i => i.Amount ?? 0m);

        return Response<ExpenseGeneralTotalResponse>.SuccessResult(new ExpenseGeneralTotalResponse
        {
            Total = total,
            Items = items
        });
    }

    /// <summary>
    /// Both dates must parse, otherwise fail carries a single message and start and end are
    /// default. A time that fails to parse is ignored silently rather than rejected.
    /// </summary>
    private static bool TryParseRange(
        ExpenseGeneralTotalRequest request,
        out DateTime start,
        out DateTime end,
        out Response<ExpenseGeneralTotalResponse>? fail)
    {
        fail = null;

        var startCleaned = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var endCleaned = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();

        if (!DateTime.TryParseExact(startCleaned, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out start) ||
            !DateTime.TryParseExact(endCleaned, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
        {
            start = default;
            end = default;
            fail = Response<ExpenseGeneralTotalResponse>.Fail(new[]
            {
                "Geçersiz tarih formatı. Örnek: dd.MM.yyyy (01.01.2026)."
            });
            return false;
        }

        // Drops any time part so the optional time fields alone decide the clock time.
        start = start.Date;
        end = end.Date;

        // Without a valid start time, start stays at midnight of the start day.
        if (!string.IsNullOrWhiteSpace(request.StartTime) &&
            TryParseTime(request.StartTime!.Trim(), out var startTime))
        {
            start = start.Add(startTime);
        }

        if (!string.IsNullOrWhiteSpace(request.EndTime) &&
            TryParseTime(request.EndTime!.Trim(), out var endTime))
        {
            end = end.Add(endTime);
        }
        else
        {
            // Default end-of-day time, so 05.01.2026 with no end time becomes 05.01.2026 23:59:59.
            end = end.Add(new TimeSpan(23, 59, 59));
        }

        return true;
    }

    /// <summary>
    /// Tries the general TimeSpan parser first. "14:30" therefore parses directly as 14 hours 30
    /// minutes.
    /// </summary>
    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
        {
            return true;
        }

        // Only the time of day from the parsed DateTime is kept, and its date part is discarded.
        if (DateTime.TryParseExact(
                time,
                TimeFormats,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var dt))
        {
            ts = dt.TimeOfDay;
            return true;
        }

        ts = default;
        return false;
    }
}
