/*
 * Lists bank movements in a date range as EFT expenses, along with their summed amount. Handle
 * parses the two date strings against DateFormats and may shift each bound to a time of day. It
 * then runs one filtered query twice, first for the total and then for the rows. An unparseable
 * date returns Fail before the database is touched.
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
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.ExpenseEftTransferList
{
    public class ExpenseEftTransferListRequestHandler
        : IRequestHandler<
            ExpenseEftTransferListRequest,
            Response<ExpenseEftTransferListResponse>>
    {
        private readonly AppDbContext _db;

        public ExpenseEftTransferListRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<ExpenseEftTransferListResponse>> Handle(
            ExpenseEftTransferListRequest request,
            CancellationToken cancellationToken)
        {
            // Every lowercase "z" becomes a colon. A null date becomes an empty string, which
            // matches no format and so fails the parse below.
            var startRaw = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endRaw   = request.EndDate?.Replace("z", ":")?.Trim()   ?? "";

            // Parsed values carry no time of day, so "10.01.2025" and "2025-01-10" both give 10
            // January 2025 00:00.
            if (!DateTime.TryParseExact(startRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
                !DateTime.TryParseExact(endRaw,   DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
            {
                return Response<ExpenseEftTransferListResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            // Zaman eklendiyse DateTime'a uygula
            if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTime))
                startDate = startDate.Date.Add(startTime);

            // A blank or unparseable start time leaves the start at midnight, and a blank or
            // unparseable end time moves the end to the next midnight. EndTime "18:30" on
            // 12.01.2025 gives 12 January 18:30.
            if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTime))
                endDate = endDate.Date.Add(endTime);
            else
                endDate = endDate.Date.AddDays(1);

            // The start bound is inclusive and the end bound exclusive. With no times, a range of
            // 10.01.2025 to 12.01.2025 takes in all of the 12th, up to midnight on the 13th.
            var query = _db.BankaHareketleri
                .Where(c =>
                    c.IslemTarihi != null &&
                    c.IslemTarihi.Value >= startDate &&       // >= başlangıç
                    c.IslemTarihi.Value < endDate &&          // strictly < bitiş
                    c.Silindi != true &&
                    c.IslemTipi != "Pos" &&                    // EFT kaynaklara özel
                    c.GC != "G");

            // Null amounts add zero to the total but remain null in the rows. When no rows match,
            // the total is 0.
            var total = await query.SumAsync(c => c.Tutar ?? 0, cancellationToken);

            var items = await query
                .Select(c => new ExpenseEftTransferListItemDto
                {
                    CaseName = "",
                    MovementType = c.IslemTipi,
                    TransactionDate = c.IslemTarihi,
                    DocumentNo = c.BelgeNo,
                    Description = c.Aciklama,
                    Amount = c.Tutar
                })
                .ToListAsync(cancellationToken);

            return Response<ExpenseEftTransferListResponse>.SuccessResult(new ExpenseEftTransferListResponse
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
