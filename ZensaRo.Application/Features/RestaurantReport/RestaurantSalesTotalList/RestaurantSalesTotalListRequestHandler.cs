/*
 * Totals and lists sales invoices from the Fatura set whose KayitTarihi falls between two bounds.
 * Handle turns the string date and optional time fields into those two DateTime bounds and builds
 * one filtered query. It runs that query twice: once for the sum of GenelToplam and once for the
 * row list. A date that matches no accepted format ends the call with a failed Response before any
 * database work.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Globalization;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.RestaurantSalesTotalList
{
    public class RestaurantSalesTotalListRequestHandler
        : IRequestHandler<RestaurantSalesTotalListRequest, Response<RestaurantSalesTotalListResponse>>
    {
        private readonly AppDbContext _db;

        public RestaurantSalesTotalListRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        /// <summary>
        /// Accepted layouts, tried with TryParseExact under the invariant culture. For example,
        /// 10.01.2025, 1.2.2025 and 2025-01-10 all parse, and a two-digit year such as 10.01.25
        /// becomes 2025.
        /// </summary>
        private static readonly string[] DateFormats = new[]
        {
            "dd.MM.yyyy", "d.M.yyyy",
            "dd.MM.yy", "d.M.yy",
            "yyyy-MM-dd", "dd/MM/yyyy"
        };

        public async Task<Response<RestaurantSalesTotalListResponse>> Handle(
            RestaurantSalesTotalListRequest request,
            CancellationToken cancellationToken)
        {
            // Every lowercase z becomes a colon before trimming. A null field becomes an empty
            // string, which then fails parsing instead of throwing.
            var startDateStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endDateStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            // Parse date only
            if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate)
                || !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
            {
                // Reached when either bound matches none of DateFormats. The validator only checks
                // that the dates are present, so their format is checked here.
                return Response<RestaurantSalesTotalListResponse>.Fail(
                    "Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            // Parse time and combine with date
            if (!string.IsNullOrWhiteSpace(request.StartTime) &&
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTime))
            {
                // The time replaces midnight of the parsed date, so 10.01.2025 with 08:30 gives
                // 10.01.2025 08:30. A time that fails to parse is skipped, and the bound stays at
                // midnight.
                startDate = startDate.Date.Add(startTime);
            }

            if (!string.IsNullOrWhiteSpace(request.EndTime) &&
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTime))
            {
                endDate = endDate.Date.Add(endTime);
            }
            else
            {
                // Without a usable EndTime, the upper bound is the last moment of the end day.
                endDate = endDate.Date.AddDays(1).AddTicks(-1);
            }

            // Keeps rows whose Silindi is 0 or null, FaturaTuru is SF, FaturaTipi is R and
            // FaturasiIptal is not true. Both bounds are inclusive.
            var query = _db.Fatura
                .Where(c =>
                    c.KayitTarihi >= startDate &&
                    c.KayitTarihi <= endDate &&
                    (c.Silindi == 0 || c.Silindi == null) &&
                    c.FaturaTuru == "SF" &&
                    c.FaturaTipi == "R" &&
                    c.FaturasiIptal != true
                );

            // A null GenelToplam counts as zero in the sum.
            var total = await query.SumAsync(c => c.GenelToplam ?? 0, cancellationToken);

            // MovementType is always R here because of the FaturaTipi filter, and CaseName is
            // always an empty string.
            var data = await query
                .Select(c => new RestaurantSalesTotalListItemDto
                {
                    CaseName = "",
                    MovementType = c.FaturaTipi,
                    TransactionDate = c.KayitTarihi,
                    DocumentNo = c.FaturaNo,
                    Description = c.Aciklama1,
                    Amount = c.GenelToplam
                })
                .ToListAsync(cancellationToken);

            var response = new RestaurantSalesTotalListResponse
            {
                Total = total,
                Data = data
            };

            return Response<RestaurantSalesTotalListResponse>.SuccessResult(response);
        }
    }
}
