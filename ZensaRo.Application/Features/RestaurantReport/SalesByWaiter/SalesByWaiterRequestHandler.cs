/*
 * Builds a per-user sales total for a date range. It parses the request's date strings against a
 * fixed list of formats, optionally narrows the range with clock times, then sums quantity times
 * price of matching StokHareketleri rows grouped by KayitYapanKullanici in one database query. Any
 * unparsable date, or any non-blank time that doesn't parse, returns a failed Response before the
 * database is touched; otherwise the grouped list is wrapped in a successful one.
 */
using System.Globalization;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByWaiter
{
    public class SalesByWaiterRequestHandler : IRequestHandler<SalesByWaiterRequest, Response<SalesByWaiterResponse>>
    {
        private readonly AppDbContext _db;

        public SalesByWaiterRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<SalesByWaiterResponse>> Handle(SalesByWaiterRequest request, CancellationToken cancellationToken)
        {
            // A "z" in the input becomes ":" before parsing; a null date becomes an empty string,
            // which no format matches, so it fails the check below.
            string startDateStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            string endDateStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            if (!DateTime.TryParseExact(
                    startDateStr,
                    DateFormats,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out DateTime startDate)
                ||
                !DateTime.TryParseExact(
                    endDateStr,
                    DateFormats,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out DateTime endDate))
            {
                return Response<SalesByWaiterResponse>.Fail(
                    new[] { "Geçersiz tarih formatı. Örnek: 10.01.2025 veya 2025-01-10" }
                );
            }

            var filterStart = startDate.Date;
            var filterEnd = endDate.Date;

            var timeStart = NormalizeTime(request.StartTime);
            var timeEnd = NormalizeTime(request.EndTime);

            // NormalizeTime returns null for both blank and unparsable input, so a null here is
            // only an error when the caller actually sent text.
            if (timeStart == null && !string.IsNullOrWhiteSpace(request.StartTime))
            {
                return Response<SalesByWaiterResponse>.Fail(
                    new[] { "Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00)." }
                );
            }

            if (timeEnd == null && !string.IsNullOrWhiteSpace(request.EndTime))
            {
                return Response<SalesByWaiterResponse>.Fail(
                    new[] { "Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59)." }
                );
            }

            // Times apply only when at least one is given and the two differ; equal times fall
            // back to whole days. Example: 10.01.2025 to 12.01.2025 with only StartTime 08:00
            // gives 2025-01-10 08:00:00 through 2025-01-12 23:59:59.
            if ((timeStart != null || timeEnd != null) && timeStart != timeEnd)
            {
                filterStart = filterStart.Add(timeStart ?? TimeSpan.Zero);
                filterEnd = filterEnd.Add(timeEnd ?? new TimeSpan(23, 59, 59));
            }
            else
            {
                filterStart = filterStart;
                // Without times the end becomes the last tick of the end date, e.g. 2025-01-12
                // 23:59:59.9999999, so the inclusive upper bound covers that whole day.
                filterEnd = filterEnd.AddDays(1).AddTicks(-1);
            }

            // Both bounds are inclusive, rows with null Miktar or Fiyat add zero, and the
            // resulting list has no defined order.
            var aggregated = await _db.StokHareketleri
                .Where(c =>
                    (c.Silindi != true)
                    && (c.GC == "C")
                    && (c.Tip == "SF")
                    && (c.Iskonto1 == 0 || c.Iskonto1 == null)
                    && (c.KayitTarihi != default)
                    && (c.KayitTarihi.Value >= filterStart)
                    && (c.KayitTarihi.Value <= filterEnd))
                .GroupBy(c => c.KayitYapanKullanici)
                .Select(g => new SalesByWaiterItemDto
                {
                    User = g.Key,
                    Amount = g.Sum(t => (t.Miktar ?? 0) * (t.Fiyat ?? 0))
                })
                .ToListAsync(cancellationToken);

            return Response<SalesByWaiterResponse>.SuccessResult(new SalesByWaiterResponse
            {
                Data = aggregated
            });
        }

        /// <summary>
        /// TimeSpan.TryParse also accepts forms other than clock times, such as "1.02:00" for one
        /// day and two hours.
        /// </summary>
        private static TimeSpan? NormalizeTime(string? time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return null;

            var trimmed = time.Trim();
            if (int.TryParse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture, out _)) trimmed += ":00";
            if (!TimeSpan.TryParse(trimmed, out var ts))
                return null;

            return ts;
        }

        /// <summary>
        /// A string is accepted if it exactly matches any one of these. Two-digit years follow the
        /// invariant calendar's century rule, so "10.01.25" parses as 10 January 2025.
        /// </summary>
        private static readonly string[] DateFormats = new[]
        {
            "dd.MM.yyyy",
            "d.M.yyyy",
            "dd.MM.yy",
            "d.M.yy",
            "yyyy-MM-dd",
            "dd/MM/yyyy"
        };
    }
}
