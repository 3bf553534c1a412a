/*
 * Lists non-deleted bank movements whose GC is "C" within a date range as card expenses, along
 * with their summed amount. Dates are parsed against DateFormats and may be moved to a time of
 * day. One filtered query then runs once for the total and once for the rows. A bad date returns
 * Fail with no database call.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.ExpenseCreditCardList
{
    public class ExpenseCreditCardListRequestHandler
        : IRequestHandler<
            ExpenseCreditCardListRequest,
            Response<ExpenseCreditCardListResponse>>
    {
        private readonly AppDbContext _db;

        public ExpenseCreditCardListRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<ExpenseCreditCardListResponse>> Handle(
      ExpenseCreditCardListRequest request,
      CancellationToken cancellationToken)
        {
            // Each lowercase "z" is turned into a colon. A null date becomes an empty string and
            // fails the parse.
            var startRaw = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            if (!DateTime.TryParseExact(startRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
                !DateTime.TryParseExact(endRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
            {
                return Response<ExpenseCreditCardListResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            // Zaman eklendiyse DateTime'a uygula
            if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTime))
                startDate = startDate.Date.Add(startTime);

            // Times are applied to the date part only, so a blank or unparseable start time leaves
            // the start at midnight and a blank or unparseable end time moves the end to the last
            // tick of its day.
            if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTime))
                endDate = endDate.Date.Add(endTime);
            else
                endDate = endDate.Date.AddDays(1).AddTicks(-1);

            // Both bounds are inclusive. A range of 10.01.2025 to 10.01.2025 with EndTime "23:59"
            // covers 00:00 through 23:59:00, while the same dates with no times cover the whole
            // day.
            var query = _db.BankaHareketleri
                .Where(c =>
                    c.IslemTarihi != null &&
                    c.IslemTarihi.Value >= startDate &&
                    c.IslemTarihi.Value <= endDate &&
                    c.Silindi != true &&
                    c.GC == "C");

            // Null amounts count as zero in the total and stay null in the rows. With no rows, the
            // total is 0.
            var total = await query.SumAsync(c => c.Tutar ?? 0, cancellationToken);

            var items = await query
                .Select(c => new ExpenseCreditCardListItemDto
                {
                    CaseName = "",
                    MovementType = c.IslemTipi,
                    TransactionDate = c.IslemTarihi,
                    DocumentNo = c.BelgeNo,
                    Description = c.Aciklama,
                    Amount = c.Tutar
                })
                .ToListAsync(cancellationToken);

            return Response<ExpenseCreditCardListResponse>.SuccessResult(new ExpenseCreditCardListResponse
            {
                Total = total,
                Data = items
            });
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
    }
}
