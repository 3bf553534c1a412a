/*
 * Handles the restaurant report request: it parses the date strings and optional times into one
 * inclusive time window, then totals sold quantity per stock id from stock movements inside it.
 * Dates must match one of DateFormats; an invalid date or a non-blank time that NormalizeTime
 * cannot parse ends the request with a Fail response before any query runs. The aggregation,
 * product-name lookup, ordering and top-twenty cut are all done in a single database query.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByQuantity
{
    public class GeneralSalesAnalysisByQuantityRequestHandler
        : IRequestHandler<GeneralSalesAnalysisByQuantityRequest, Response<GeneralSalesAnalysisByQuantityResponse>>
    {
        private readonly AppDbContext _db;

        public GeneralSalesAnalysisByQuantityRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<GeneralSalesAnalysisByQuantityResponse>> Handle(
            GeneralSalesAnalysisByQuantityRequest request,
            CancellationToken cancellationToken)
        {
            // Every lowercase "z" becomes ":" before parsing, and a null date becomes an empty
            // string, which then fails the exact parse below.
            var startRaw = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            // Both dates must match a DateFormats entry exactly, or one Fail covers either;
            // "10.01.2025" matches "dd.MM.yyyy" and "2025-01-10" matches "yyyy-MM-dd".
            if (!DateTime.TryParseExact(startRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
                !DateTime.TryParseExact(endRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
            {
                return Response<GeneralSalesAnalysisByQuantityResponse>.Fail(
                    "Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            // Only the calendar day is kept; any time of day comes from StartTime and EndTime
            // instead.
            var start = startDate.Date;
            var end = endDate.Date;

            // Time filtering
            TimeSpan? startTimeSpan = !string.IsNullOrWhiteSpace(request.StartTime)
                ? NormalizeTime(request.StartTime) : null;

            TimeSpan? endTimeSpan = !string.IsNullOrWhiteSpace(request.EndTime)
                ? NormalizeTime(request.EndTime) : null;

            // A blank time means no bound, but a non-blank one that NormalizeTime rejects is an
            // error.
            if (startTimeSpan == null && !string.IsNullOrWhiteSpace(request.StartTime))
                return Response<GeneralSalesAnalysisByQuantityResponse>.Fail("Ge\u00e7ersiz ba\u015flang\u0131\u00e7 saati format\u0131 (\u00f6rn: 08:00 veya 08:00:00).");

            if (endTimeSpan == null && !string.IsNullOrWhiteSpace(request.EndTime))
                return Response<GeneralSalesAnalysisByQuantityResponse>.Fail("Ge\u00e7ersiz biti\u015f saati format\u0131 (\u00f6rn: 23:59 veya 23:59:59).");

            DateTime filterStart, filterEnd;

            // The filter applies only if at least one time is given and the two differ; 08:00 to
            // 08:00 falls back to whole days.
            bool applyTimeFilter = (startTimeSpan != null || endTimeSpan != null) && startTimeSpan != endTimeSpan;

            if (applyTimeFilter)
            {
                // Apply the given hours to the start and end days
                filterStart = start.Add(startTimeSpan ?? TimeSpan.Zero);
                // With StartTime 08:00 and no EndTime, 10.01.2025 to 12.01.2025 becomes 10.01.2025
                // 08:00 through the last tick of 12.01.2025.
                filterEnd = endTimeSpan.HasValue ? end.Add(endTimeSpan.Value) : end.AddDays(1).AddTicks(-1);
            }
            else
            {
                // No usable time range: use full day range
                filterStart = start;
                // The end is inclusive up to one tick before midnight, so sales at any time on the
                // end day are counted.
                filterEnd = end.AddDays(1).AddTicks(-1);
            }

            // Single query with Top 20
            var items = await _db.StokHareketleri
                .Where(c => c.Silindi != true
                    && c.GC == "C"
                    && c.Tip == "SF"
                    && (c.Iskonto1 == 0 || c.Iskonto1 == null)
                    && c.KayitTarihi != null
                    && c.KayitTarihi.Value >= filterStart
                    && c.KayitTarihi.Value <= filterEnd)
                .GroupBy(c => c.StokID)
                .Select(g => new GeneralSalesAnalysisByQuantityItemDto
                {
                    StockName = _db.Stoklar
                        .Where(s => (int?)s.StokID == g.Key)
                        .Select(s => s.StokIsim)
                        .FirstOrDefault(),
                    Total = g.Sum(t => t.Miktar ?? 0)
                })
                .OrderByDescending(c => c.Total)
                .Take(20)
                .ToListAsync(cancellationToken);

            // Data may be an empty list when nothing matches, and otherwise holds at most twenty
            // rows with the largest Total first.
            return Response<GeneralSalesAnalysisByQuantityResponse>.SuccessResult(
                new GeneralSalesAnalysisByQuantityResponse { Data = items });
        }

        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

        /// <summary>
        /// Parses a time string with the invariant culture, falling back to the current culture.
        /// </summary>
        private static TimeSpan? NormalizeTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time)) return null;
            time = time.Trim();
            if (int.TryParse(time, NumberStyles.None, CultureInfo.InvariantCulture, out _)) time += ":00";

            // The invariant culture is tried first, so "08:00" and "23:59:59" parse the same
            // whatever the server culture is.
            if (TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out var ts))
                return ts;

            // Fallback: parse with the current culture
            if (TimeSpan.TryParse(time, out ts))
                return ts;

            // Returning null makes Handle send back the matching Fail message.
            return null;
        }
    }
}
