/*
 * Handle first calls TryParseRange, which checks the request's date strings and adds the optional
 * times. If that fails, its error response is returned and no query runs. Otherwise incoming
 * cash-desk rows are read and given desk names from a second lookup. Incoming bank rows are read
 * in two queries split on IslemTipi. Each source sits in its own try block, so a matching failure
 * empties only that source before all lists are merged, sorted and summed.
 */
using ZensaRo.Application.Features.QuickSalesReport.Common;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.QuickSalesReport.IncomeGeneralTotal
{
    /// <summary>
    /// 2.5 Gelir Genel Toplam: dbo.KasaHareketleri (nakit) + dbo.BankaHareketleri (banka)
    /// </summary>
    public class IncomeGeneralTotalRequestHandler : IRequestHandler<IncomeGeneralTotalRequest, Response<IncomeGeneralTotalResponse>>
    {
        /// <summary>
        /// Formats are tried in order under the invariant culture. Two-digit years such as "d.M.yy"
        /// map through the invariant calendar, so "5.1.26" becomes 5 January 2026.
        /// </summary>
        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
        /// <summary>
        /// This is the fallback for TryParseTime when TimeSpan.TryParse rejects the text or is
        /// skipped because the text has no colon.
        /// </summary>
        private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

        /// <summary>
        /// The handler queries this context and never disposes it; the instance comes from the
        /// constructor.
        /// </summary>
        private AppDbContext _db;

        public IncomeGeneralTotalRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<IncomeGeneralTotalResponse>> Handle(IncomeGeneralTotalRequest request, CancellationToken cancellationToken)
        {
            // fail is non-null whenever TryParseRange returns false, which makes the
            // null-forgiving return valid.
            if (!TryParseRange(request, out var start, out var end, out var fail))
                return fail!;

            // When end carries the default 23:59:59, the upper bound is the last tick of that day.
            // For example, an end of 05.01.2026 23:59:59 gives 05.01.2026 23:59:59.9999999.
            // Any other end time is used as the upper bound as given.
            var endCeil = end.TimeOfDay == new TimeSpan(23, 59, 59) ? end.Date.AddDays(1).AddTicks(-1) : end;

            // 1) NAKİT — dbo.KasaHareketleri (HareketTipi = 'G')
            List<IncomeDetailItemDto> cashItems;
            try
            {
                // Under EF Core null semantics, rows whose Silindi is false or null pass the
                // filter. Only rows with HareketTipi 'G' that fall inside [start, endCeil] are
                // kept.
                var rawCash = await _db.KasaHareketleri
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

                // Desk ids are collected so that names are looked up only when at least one cash
                // row references a desk.
                var kasaIds = rawCash.Where(r => r.KasaID.HasValue).Select(r => r.KasaID!.Value).Distinct().ToList();
                var kasaNames = new Dictionary<int, string?>();
                if (kasaIds.Count > 0)
                {
                    // Every desk with an id is loaded, and the result is filtered against kasaIds
                    // in memory below.
                    var kasalar = await _db.Kasalar
                        .Where(z => z.KasaID != null)
                        .Select(z => new { z.KasaID, z.KasaIsim })
                        .ToListAsync(cancellationToken);
                    // If two desks share an id, the later row's name overwrites the earlier one.
                    foreach (var k in kasalar.Where(x => x.KasaID.HasValue && kasaIds.Contains(x.KasaID!.Value)))
                        kasaNames[k.KasaID!.Value] = k.KasaIsim;
                }

                // A row with no KasaID, or with an id missing from kasaNames, gets a null
                // CashRegisterName.
                cashItems = rawCash.Select(k => new IncomeDetailItemDto
                {
                    CashRegisterName = k.KasaID.HasValue && kasaNames.TryGetValue(k.KasaID.Value, out var n) ? n : null,
                    MovementType = k.HareketTipi?.ToString(),
                    TransactionDate = k.IslemTarihi,
                    DocumentNo = k.BelgeNo,
                    Description = k.Aciklama,
                    Amount = k.Tutar
                }).ToList();
            }
            catch (Exception ex) when (ex.Message.Contains("KasaHareketleri", StringComparison.OrdinalIgnoreCase) || ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
            {
                // This is reached only when the exception message names the table or contains
                // "Invalid object name". Any other error propagates out of Handle.
                cashItems = new List<IncomeDetailItemDto>();
            }

            // 2) BANKA — dbo.BankaHareketleri
            List<IncomeDetailItemDto> bankaHareketleriItems;
            List<IncomeDetailItemDto> bnkPos;
            try
            {
                // This list holds only incoming ("G") rows whose IslemTipi is exactly "Pos".
                bankaHareketleriItems = await _db.BankaHareketleri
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

                // This list holds incoming rows whose IslemTipi is anything other than "Pos".
                // Together with the previous query, every incoming bank row in range is covered
                // once.
                bnkPos = await _db.BankaHareketleri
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
            catch (Exception ex) when (ex.Message.Contains("BankaHareketleri", StringComparison.OrdinalIgnoreCase) || ex.Message.Contains("Invalid object name", StringComparison.OrdinalIgnoreCase))
            {
                // Both bank lists are reset together, so a failure in the second query also
                // discards rows the first query returned.
                bankaHareketleriItems = new List<IncomeDetailItemDto>();
                bnkPos = new List<IncomeDetailItemDto>();
            }

            // 3) BİRLEŞTİR: Nakit + Pos + Havale/EFT
            var items = cashItems
                .Concat(bankaHareketleriItems)
                .Concat(bnkPos)
                .OrderBy(i => i.TransactionDate)
                .ToList();
            // A null Amount counts as 0. An empty range gives a total of 0 and an empty item list.
            var total = items.Sum(i => i.Amount ?? 0);

            return Response<IncomeGeneralTotalResponse>.SuccessResult(new IncomeGeneralTotalResponse
            {
                Total = total,
                Items = items
            });
        }

        private static bool TryParseRange(
            IncomeGeneralTotalRequest request,
            out DateTime start,
            out DateTime end,
            out Response<IncomeGeneralTotalResponse>? fail)
        {
            fail = null;
            // Null becomes an empty string, which fails the exact parse below. Every 'z' is
            // replaced with ':' before parsing.
            var sd = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
            var ed = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();
            // Both dates must parse; if either fails, the request is rejected with one shared
            // message.
            if (!DateTime.TryParseExact(sd, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out start) ||
                !DateTime.TryParseExact(ed, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out end))
            {
                // The out parameters must be assigned on every path, so they are reset to default
                // here.
                start = end = default;
                fail = Response<IncomeGeneralTotalResponse>.Fail(new[] { "Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026)." });
                return false;
            }
            start = start.Date;
            end = end.Date;
            // A start time that is missing or unparsable is silently ignored, leaving start at
            // midnight. For example, "01.01.2026" with "08:30" gives 2026-01-01 08:30.
            if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var st))
                start = start.Add(st);
            // With no usable end time, end defaults to 23:59:59 on its date.
            if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var et))
                end = end.Add(et);
            else
                end = end.Add(new TimeSpan(23, 59, 59));
            return true;
        }

        private static bool TryParseTime(string time, out TimeSpan ts)
        {
            // TimeSpan.TryParse accepts forms such as "8:30" or "08:30:15". It would read a bare
            // "8" as 8 days, so text without a colon goes to the formats, which read it as 08:00.
            if (time.Contains(':') && TimeSpan.TryParse(time, System.Globalization.CultureInfo.InvariantCulture, out ts)) return true;
            // TimeOfDay takes only the clock part of the parsed DateTime, whose date is ignored.
            if (DateTime.TryParseExact(time, TimeFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dt)) { ts = dt.TimeOfDay; return true; }
            ts = default;
            return false;
        }
    }
}
