/*
 * Lists complimentary items within a date range. The two dates are parsed exactly against
 * DateFormats, and optional times replace midnight on each bound. RestaurantAdisyonKasa rows whose
 * Tur equals "Bedelsiz" are then joined to RestaurantAdisyonUst on AdisyonNo. Each match becomes
 * one item with the header's name and CariId, and the total is summed in memory. An unparseable
 * date returns a Fail response before any query; no matches give an empty list with total 0.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Restaurant;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItems
{
    public class ComplimentaryItemsRequestHandler
        : IRequestHandler<ComplimentaryItemsRequest, Response<ComplimentaryItemsResponse>>
    {
        private readonly AppDbContext _db;

        public ComplimentaryItemsRequestHandler(AppDbContext db)
        {
            _db = db;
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

        private static readonly string[] DateFormats =
        {
            "dd.MM.yyyy",
            "d.M.yyyy",
            "dd.MM.yy",
            "d.M.yy",
            "yyyy-MM-dd",
            "dd/MM/yyyy"
        };


        public async Task<Response<ComplimentaryItemsResponse>> Handle(ComplimentaryItemsRequest request, CancellationToken cancellationToken)
        {
            // Lowercase z becomes a colon and the result is trimmed, since DateTimeStyles.None
            // rejects surrounding spaces. A null EndDate becomes an empty string, which never
            // parses.
            var startDateRaw = request.StartDate?.Replace("z", ":")?.Trim();
            var endDateRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            if (!DateTime.TryParseExact(startDateRaw ?? "", DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startDate)
             || !DateTime.TryParseExact(endDateRaw, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endDate))
            {
                return Response<ComplimentaryItemsResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            // Saat bilgisi varsa tarihe ekle
            if (!string.IsNullOrWhiteSpace(request.StartTime) &&
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), System.Globalization.CultureInfo.InvariantCulture, out var startTs))
            {
                // The time of day is added to the bare date: 10.01.2025 with 08:30 gives
                // 2025-01-10 08:30:00. An unparseable start time leaves the bound at midnight, and
                // without a usable EndTime the inclusive end bound is the last moment of the end day.
                startDate = startDate.Date.Add(startTs);
            }
            if (!string.IsNullOrWhiteSpace(request.EndTime) &&
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), System.Globalization.CultureInfo.InvariantCulture, out var endTs))
            {
                endDate = endDate.Date.Add(endTs);
            }
            else
            {
                endDate = endDate.Date.AddDays(1).AddTicks(-1);
            }

            // A null CariIsim becomes an empty string in the projection, so CustomerName is never
            // null here, unlike in the credit report.
            var data = await _db.RestaurantAdisyonKasa
                .Join(_db.RestaurantAdisyonUst,
                    c => c.AdisyonNo,
                    z => z.AdisyonNo,
                    (c, z) => new { c, z })
                .Where(x =>
                    x.z.DuzenlemeTarihi >= startDate
                    && x.z.DuzenlemeTarihi <= endDate
                    && x.c.Tur == "Bedelsiz"
                )
                .Select(x => new ComplimentaryItemsItemDto
                {
                    CustomerName = x.z.CariIsim ?? string.Empty,
                    CariId = x.z.CariId,
                    Amount = x.c.Tutar
                })
                .ToListAsync(cancellationToken);

            // Null amounts add 0, so items of 30, null and 20 give a total of 50.
            var total = data.Sum(x => x.Amount ?? 0);

            var responseDto = new ComplimentaryItemsResponse
            {
                Total = total,
                Data = data
            };

            return Response<ComplimentaryItemsResponse>.SuccessResult(responseDto);
        }
    }
}
