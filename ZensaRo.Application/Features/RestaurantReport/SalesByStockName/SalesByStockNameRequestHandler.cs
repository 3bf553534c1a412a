/*
 * Turns a sales-report request into per-product, per-user totals of undiscounted sales. Handle
 * cleans and parses the date and time strings with the private helpers, builds an inclusive time
 * window from them, then filters stock movements, groups them and aggregates in one database
 * query. Invalid dates or times return a failed Response before any query runs; otherwise the
 * grouped rows come back in a success Response.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByStockName
{
    public class SalesByStockNameRequestHandler : IRequestHandler<SalesByStockNameRequest, Response<SalesByStockNameResponse>>
    {
        private readonly AppDbContext _db;

        public SalesByStockNameRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<SalesByStockNameResponse>> Handle(SalesByStockNameRequest request, CancellationToken cancellationToken)
        {
            // A blank date becomes an empty string, which TryParseDate rejects, so both dates are
            // required.
            var normalizedStartDate = NormalizeDateString(request.StartDate);
            var normalizedEndDate = NormalizeDateString(request.EndDate);

            if (!TryParseDate(normalizedStartDate, out var startDateTime) || !TryParseDate(normalizedEndDate, out var endDateTime))
                return Response<SalesByStockNameResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");

            var startDate = startDateTime.Date;
            var endDate = endDateTime.Date;

            // A blank time means no bound from that side; a non-blank time that does not parse
            // becomes null and is rejected just below.
            TimeSpan? normalizedStartTime = !string.IsNullOrWhiteSpace(request.StartTime) ? NormalizeTime(request.StartTime) : null;
            TimeSpan? normalizedEndTime = !string.IsNullOrWhiteSpace(request.EndTime) ? NormalizeTime(request.EndTime) : null;

            if (!normalizedStartTime.HasValue && !string.IsNullOrWhiteSpace(request.StartTime))
                return Response<SalesByStockNameResponse>.Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");
            if (!normalizedEndTime.HasValue && !string.IsNullOrWhiteSpace(request.EndTime))
                return Response<SalesByStockNameResponse>.Fail("Geçersiz bitiş saati formatı (örn: 18:00 veya 18:00:00).");

            DateTime filterStart;
            DateTime filterEnd;
            // Times apply only when at least one is given and they differ. For example, StartTime
            // "08:00" with no EndTime gives startDate 08:00 to endDate 23:59:59, while "10:00" for
            // both falls back to whole days.
            if ((normalizedStartTime.HasValue || normalizedEndTime.HasValue) && normalizedStartTime != normalizedEndTime)
            {
                filterStart = startDate.Add(normalizedStartTime ?? TimeSpan.Zero);
                filterEnd = endDate.Add(normalizedEndTime ?? new TimeSpan(23, 59, 59));
            }
            else
            {
                filterStart = startDate;
                // One tick before the next midnight keeps the whole end day inside the inclusive
                // upper bound.
                filterEnd = endDate.AddDays(1).AddTicks(-1);
            }

            var stockSearch = request.StockNameSearch?.Trim();

            // Keeps only rows that are not deleted, carry GC "C" and Tip "SF", have no Iskonto1
            // (zero or null) and fall inside the window; the name search is a substring match.
            var salesQuery = _db.StokHareketleri
                .Where(c =>
                    c.Silindi != true &&
                    c.GC == "C" &&
                    c.Tip == "SF" &&
                    (c.Iskonto1 == 0 || c.Iskonto1 == null) &&
                    c.KayitTarihi != null &&
                    c.KayitTarihi.Value >= filterStart &&
                    c.KayitTarihi.Value <= filterEnd &&
                    (string.IsNullOrWhiteSpace(stockSearch) ||
                        (c.StokIsim != null && c.StokIsim.Contains(stockSearch)))
                );

            // The recorded name is part of the key, so one product sold by two users, or stored
            // under two names, yields separate rows.
            var groupedSales = salesQuery
                .GroupBy(c => new
                {
                    c.StokID,
                    c.StokIsim,
                    c.KayitYapanKullanici
                });

            // Each group becomes one row. For example, rows of 2 at 10 and 1 at 12 give Quantity
            // 3, Price 12 and Amount 32, since Amount sums each quantity times its own price and
            // missing values count as zero.
            var listOfCounts = await groupedSales
                .Select(s => new SalesByStockNameItemDto
                {
                    StockName = _db.Stoklar.Where(z => z.StokID == s.Key.StokID).Select(z => z.StokIsim).FirstOrDefault(),
                    StockCode = _db.Stoklar.Where(z => z.StokID == s.Key.StokID).Select(z => z.StokKod).FirstOrDefault(),
                    MenuGroup = _db.GrupKodlari.Where(g => g.GrupKodID == _db.RestaurantUrunListesi.Where(l => l.UrunID == s.Key.StokID).Select(l => l.KategoriID).FirstOrDefault()).Select(g => g.GrupKod).FirstOrDefault(),
                    Quantity = (decimal?)s.Sum(t => t.Miktar ?? 0),
                    Price = s.Max(t => t.Fiyat),
                    Amount = (decimal?)s.Sum(t => (t.Miktar ?? 0) * (t.Fiyat ?? 0)),
                    RecordedByUser = s.Key.KayitYapanKullanici
                })
                .ToListAsync(cancellationToken);

            var response = new SalesByStockNameResponse
            {
                Data = listOfCounts,
            };

            return Response<SalesByStockNameResponse>.SuccessResult(response);

        }

        /// <summary>
        /// Exact formats tried in this order before the looser fallback parse; "10.01.2025" matches
        /// dd.MM.yyyy as 10 January.
        /// </summary>
        private static readonly string[] DateFormats =
        {
            "dd.MM.yyyy",
            "d.M.yyyy",
            "dd.MM.yy",
            "d.M.yy",
            "yyyy-MM-dd",
            "dd/MM/yyyy",
            "d/M/yyyy",
            "d/M/yy"
        };

        private static TimeSpan? NormalizeTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return null;

            if (int.TryParse(time.Trim(), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _))
                time = time.Trim() + ":00";

            if (!TimeSpan.TryParse(time.Trim(), out var result))
                return null;

            return result;
        }

        private static string NormalizeDateString(string? value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            // Maps "z" to ":" and the two dot-like characters to an ASCII period so they fit the
            // dotted formats.
            var normalized = value
                .Replace("z", ":")
                .Trim()
                .Replace('․', '.')
                .Replace('．', '.');
            return normalized;
        }

        private static bool TryParseDate(string value, out DateTime result)
        {
            result = default;
            if (string.IsNullOrWhiteSpace(value))
                return false;

            // If no listed format matches, a general invariant-culture parse is tried, so
            // "2025-01-10T00:00" is also accepted.
            return DateTime.TryParseExact(value, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result)
                || DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);
        }
    }
}
