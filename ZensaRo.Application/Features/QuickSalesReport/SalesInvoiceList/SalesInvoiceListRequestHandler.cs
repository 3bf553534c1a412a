/*
 * Handle turns the request's date and time strings into a start and end instant. It then loads
 * invoices with a coarse date-only database filter and applies the exact window and the user
 * filter in memory. Salesperson names are joined from vw_Fatura by FaturaID. Cash-desk and bank
 * amounts are summed per (BelgeNo, Tip) key and looked up by each invoice's (FaturaNo,
 * FaturaTuru), and the pair of sums picks the payment label. The helpers are static and keep no
 * shared state.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

namespace ZensaRo.Application.Features.QuickSalesReport.SalesInvoiceList
{
    public class SalesInvoiceListRequestHandler : IRequestHandler<SalesInvoiceListRequest, Response<SalesInvoiceListResponse>>
    {
        private AppDbContext _db;

        public SalesInvoiceListRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<SalesInvoiceListResponse>> Handle(SalesInvoiceListRequest request, CancellationToken cancellationToken)
        {
            // Any lowercase "z" becomes ":" before parsing, and a null date becomes an empty
            // string, which matches no format and returns the failure response.
            var startStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
            var endStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();
            if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start) ||
                !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
                return Response<SalesInvoiceListResponse>.Fail("Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026).");
            // Truncating to midnight leaves start at 00:00 unless a StartTime parses; an
            // unparseable StartTime is ignored rather than rejected.
            start = start.Date;
            end = end.Date;

            if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var ts))
                start = start.Add(ts);
            // If EndTime is missing or fails to parse, end becomes 23:59:59 of the end day; for
            // example 01.01.2026 with EndTime "18:30" gives 01.01.2026 18:30:00.
            if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var te))
                end = end.Add(te);
            else
                end = end.Add(new TimeSpan(23, 59, 59)); // gün sonuna kadar

            var allowedUsers = request.UserNames?
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim())
                .Distinct()
                .ToList();

            // Only dates are compared here, and the upper bound runs to midnight after the end
            // day, so rows outside the exact instant window are removed later in memory.
            var q = _db.Fatura.Where(f =>
                (f.Silindi == null || f.Silindi == 0) &&
                f.FaturaTipi == "H" &&
                f.FaturaTuru == "SF" &&
                f.FaturaTarihi != null &&
                f.FaturaTarihi >= start.Date &&
                f.FaturaTarihi <= end.Date.AddDays(1));

            // A null or negative PlasiyerID means no salesperson filter.
            if (request.PlasiyerID.HasValue && request.PlasiyerID.Value >= 0)
                q = q.Where(f => f.PlasiyerID == request.PlasiyerID);

            var list = await q.OrderBy(f => f.KayitTarihi).ToListAsync(cancellationToken);

            // The user filter runs in memory with an exact, case-sensitive match against trimmed
            // names; an empty or all-blank list keeps every invoice.
            if (allowedUsers != null && allowedUsers.Count > 0)
                list = list.Where(f => f.KayitYapanKullanici != null && allowedUsers.Contains(f.KayitYapanKullanici)).ToList();

            var filtered = new List<Domain.Entities.Invoice.Fatura>();
            foreach (var f in list)
            {
                // An invoice with no FaturaSaati is compared using its stored FaturaTarihi alone,
                // and one with no FaturaTarihi is dropped.
                var effective = EffectiveDateTime(f.FaturaTarihi, f.FaturaSaati);
                if (effective.HasValue && effective.Value >= start && effective.Value <= end)
                    filtered.Add(f);
            }

            var idsSet = filtered.Select(f => f.FaturaID).Where(id => id.HasValue).Select(id => id!.Value).ToHashSet();
            // A null FaturaNo or FaturaTuru becomes "" so the key can match the non-null BelgeNo
            // and Tip of movements.
            var faturaNoTipSet = filtered.Select(f => (f.FaturaNo ?? "", f.FaturaTuru ?? "")).Distinct().ToHashSet();

            var plasiyerIsimRows = await _db.vw_Fatura
                .Where(v => v.FaturaTarihi >= start.Date && v.FaturaTarihi <= end.Date.AddDays(1))
                .Select(v => new { v.FaturaID, v.PlasiyerIsim })
                .ToListAsync(cancellationToken);
            // ToDictionary needs each kept FaturaID to appear only once among the view rows.
            var plasiyerIsimDict = plasiyerIsimRows.Where(x => x.FaturaID.HasValue && idsSet.Contains(x.FaturaID.Value))
                .ToDictionary(x => x.FaturaID!.Value, x => x.PlasiyerIsim);

            // Only movements whose IslemTarihi falls inside the same start-to-end instants are
            // counted, so a payment recorded outside the window does not count.
            var kasaAll = await _db.KasaHareketleri
                .Where(k => k.Silindi != true && k.BelgeNo != null && k.Tip != null &&
                    k.IslemTarihi >= start && k.IslemTarihi <= end)
                .Select(k => new { k.BelgeNo, k.Tip, k.Tutar })
                .ToListAsync(cancellationToken);
            var kasaSumByBelge = kasaAll.Where(k => faturaNoTipSet.Contains((k.BelgeNo!, k.Tip!)))
                .GroupBy(k => new { k.BelgeNo, k.Tip })
                .Select(g => new { g.Key.BelgeNo, g.Key.Tip, Sum = g.Sum(x => x.Tutar ?? 0) })
                .ToList();

            var bankaAll = await _db.BankaHareketleri
                .Where(b => b.Silindi != true && b.BelgeNo != null && b.Tip != null &&
                    b.IslemTarihi >= start && b.IslemTarihi <= end)
                .Select(b => new { b.BelgeNo, b.Tip, b.Tutar })
                .ToListAsync(cancellationToken);
            var posSumByBelge = bankaAll.Where(b => faturaNoTipSet.Contains((b.BelgeNo!, b.Tip!)))
                .GroupBy(b => new { b.BelgeNo, b.Tip })
                .Select(g => new { g.Key.BelgeNo, g.Key.Tip, Sum = g.Sum(x => x.Tutar ?? 0) })
                .ToList();

            // Keys are (BelgeNo, Tip) pairs, matching invoice (FaturaNo, FaturaTuru), so a
            // movement counts only if its Tip equals the invoice's FaturaTuru.
            var kasaDict = kasaSumByBelge.ToDictionary(x => (x.BelgeNo, x.Tip), x => x.Sum);
            var posDict = posSumByBelge.ToDictionary(x => (x.BelgeNo, x.Tip), x => x.Sum);

            var data = new List<SalesInvoiceListItemDto>();
            foreach (var f in filtered)
            {
                var belgeNo = f.FaturaNo ?? "";
                var tip = f.FaturaTuru ?? "";
                // A missing key leaves the sum at its default of zero.
                kasaDict.TryGetValue((belgeNo, tip), out var kasa);
                posDict.TryGetValue((belgeNo, tip), out var pos);
                // For example, kasa 150 and pos 0 gives "Kasa", and kasa 100 and pos 50 gives
                // "Kasa ve POS". Zero or negative sums on both sides, such as kasa -10 and pos 20,
                // fall through to "Tahsilat YOK".
                string odemeDurumu = (kasa > 0 && pos == 0) ? "Kasa" : (kasa == 0 && pos > 0) ? "POS" : (kasa > 0 && pos > 0) ? "Kasa ve POS" : "Tahsilat YOK";

                // A null FaturaID looks up key 0; when no name is found, plasiyerIsim stays null.
                plasiyerIsimDict.TryGetValue(f.FaturaID ?? 0, out var plasiyerIsim);
                data.Add(new SalesInvoiceListItemDto
                {
                    FaturaID = f.FaturaID,
                    FaturaNo = f.FaturaNo,
                    FaturaTarihi = f.FaturaTarihi,
                    FaturaSaati = f.FaturaSaati?.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture),
                    KayitTarihi = f.KayitTarihi,
                    GenelToplam = f.GenelToplam,
                    PlasiyerIsim = plasiyerIsim,
                    KayitYapanKullanici = f.KayitYapanKullanici,
                    OdemeDurumu = odemeDurumu
                });
            }
            return Response<SalesInvoiceListResponse>.SuccessResult(new SalesInvoiceListResponse { Data = data });
        }

        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
        private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

        /// <summary>
        /// The time of day replaces the time part of the date; without a time, the date is returned
        /// exactly as stored.
        /// </summary>
        private static DateTime? EffectiveDateTime(DateTime? date, TimeSpan? time)
        {
            if (date == null) return null;
            if (time == null) return date;
            return date.Value.Date.Add(time.Value);
        }

        private static bool TryParseTime(string time, out TimeSpan ts)
        {
            // TimeSpan.TryParse is tried first, and the exact clock formats in TimeFormats are the
            // fallback; only the time of day of the fallback's result is kept.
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
}
