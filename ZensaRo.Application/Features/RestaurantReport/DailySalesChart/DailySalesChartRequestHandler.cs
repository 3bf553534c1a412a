/*
 * Builds daily sales totals for a chart. Both date strings are parsed against DateFormats, and
 * optional times replace midnight on each bound. One grouped database query then sums Tutar per
 * calendar day. RestaurantAdisyonKasa rows are joined on AdisyonNo to RestaurantAdisyonUst rows,
 * whose DuzenlemeTarihi drives both the range test and the day. An unparseable date returns a Fail
 * response before any query runs.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Restaurant;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DailySalesChart
{
    public class DailySalesChartRequestHandler
        : IRequestHandler<DailySalesChartRequest, Response<DailySalesChartResponse>>
    {
        private readonly AppDbContext _db;

        public DailySalesChartRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<DailySalesChartResponse>> Handle(
            DailySalesChartRequest request,
            CancellationToken cancellationToken)
        {
            // DateTimeStyles.None makes TryParseExact reject surrounding spaces, hence the Trim. A
            // null StartDate stays null and falls back to an empty string below, which never
            // parses.
            var startDateRaw = request.StartDate?.Replace("z", ":")?.Trim();
            var endDateRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            if (!DateTime.TryParseExact(
                    startDateRaw ?? "",
                    DateFormats,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None,
                    out var startDate) ||
                !DateTime.TryParseExact(
                    endDateRaw,
                    DateFormats,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None,
                    out var endDate))
            {
                return Response<DailySalesChartResponse>.Fail(
                    "Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            // Saat bilgisi varsa tarihe ekle
            if (!string.IsNullOrWhiteSpace(request.StartTime) &&
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), System.Globalization.CultureInfo.InvariantCulture, out var startTs))
            {
                // Only the date part is kept before adding, so StartDate 10.01.2025 with StartTime
                // 08:30 gives 2025-01-10 08:30:00. An unparseable time leaves the bound at
                // midnight.
                startDate = startDate.Date.Add(startTs);
            }
            var endIsExclusive = false;
            if (!string.IsNullOrWhiteSpace(request.EndTime) &&
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), System.Globalization.CultureInfo.InvariantCulture, out var endTs))
            {
                // With an EndTime the range test below includes that instant.
                endDate = endDate.Date.Add(endTs);
            }
            else
            {
                // Without a usable EndTime the whole end date is included, up to the next midnight.
                endDate = endDate.Date.AddDays(1);
                endIsExclusive = true;
            }

            // This is an inner join, so RestaurantAdisyonKasa rows without a matching AdisyonNo
            // are dropped. Null dates fail the range test, so the Value access in the grouping
            // meets only dated rows. Null Tutar adds 0: Tutar values of 100 and 50 on one day give
            // Total 150. Days without matching rows get no entry.
            var rawData = await _db.RestaurantAdisyonKasa
                .Join(_db.RestaurantAdisyonUst,
                    c => c.AdisyonNo,
                    z => z.AdisyonNo,
                    (c, z) => new
                    {
                        z.DuzenlemeTarihi,
                        c.Tutar
                    })
                .Where(x =>
                    x.DuzenlemeTarihi >= startDate &&
                    (x.DuzenlemeTarihi < endDate ||
                     (!endIsExclusive && x.DuzenlemeTarihi == endDate)))
                .GroupBy(x => new
                {
                    x.DuzenlemeTarihi!.Value.Year,
                    x.DuzenlemeTarihi.Value.Month,
                    x.DuzenlemeTarihi.Value.Day
                })
                .Select(g => new
                {
                    g.Key.Year,
                    g.Key.Month,
                    g.Key.Day,
                    Total = g.Sum(x => x.Tutar ?? 0)
                })
                .OrderBy(x => x.Year)
                .ThenBy(x => x.Month)
                .ThenBy(x => x.Day)
                .ToListAsync(cancellationToken);

            // The day is rebuilt at midnight in memory from the three grouping keys, after the
            // query has run.
            var data = rawData
                .Select(x => new DailySalesChartItemDto
                {
                    RecordDate = new DateTime(x.Year, x.Month, x.Day),
                    Total = x.Total
                })
                .ToList();

            var responseDto = new DailySalesChartResponse
            {
                Data = data
            };

            return Response<DailySalesChartResponse>.SuccessResult(responseDto);
        }

        private static string? NormalizeTimeString(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return null;

            time = time.Trim();

            if (TimeSpan.TryParse(time, out var ts))
                return ts.ToString(@"hh\:mm\:ss");

            return string.Empty;
        }

        /// <summary>
        /// Under the invariant culture, 10.01.2025 and 2025-01-10 both give 10 January 2025.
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
    }
}
