/*
 * Lists credit sales within a date range. Dates and optional times are parsed as in the daily
 * chart handler. RestaurantAdisyonKasa rows whose Tur equals "Veresiye" are then joined to their
 * RestaurantAdisyonUst rows and returned one per row, with the header's CariIsim. The grand total
 * is summed in memory over the fetched items. A bad date returns a Fail response before querying.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Restaurant;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.CreditSales
{
    public class CreditSalesRequestHandler(AppDbContext db)
        : IRequestHandler<CreditSalesRequest, Response<CreditSalesResponse>>
    {
        private readonly AppDbContext _db = db;

        private static readonly string[] DateFormats =
        {
            "dd.MM.yyyy",
            "d.M.yyyy",
            "dd.MM.yy",
            "d.M.yy",
            "yyyy-MM-dd",
            "dd/MM/yyyy"
        };

        public async Task<Response<CreditSalesResponse>> Handle(CreditSalesRequest request, CancellationToken cancellationToken)
        {
            var startDateRaw = request.StartDate?.Replace("z", ":")?.Trim();
            var endDateRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            // Both dates must match one of DateFormats under the invariant culture. An empty
            // input, including a null that fell back to "", always fails here.
            if (!DateTime.TryParseExact(startDateRaw ?? "", DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startDate)
             || !DateTime.TryParseExact(endDateRaw, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endDate))
            {
                return Response<CreditSalesResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            if (!string.IsNullOrWhiteSpace(request.StartTime) &&
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), System.Globalization.CultureInfo.InvariantCulture, out var startTs))
            {
                startDate = startDate.Date.Add(startTs);
            }

            if (!string.IsNullOrWhiteSpace(request.EndTime) &&
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), System.Globalization.CultureInfo.InvariantCulture, out var endTs))
            {
                // With no EndTime the end bound is the last moment of the end date. Both bounds are
                // inclusive.
                endDate = endDate.Date.Add(endTs);
            }
            else
            {
                endDate = endDate.Date.AddDays(1).AddTicks(-1);
            }

            // Rows are not grouped, so a customer with several matching rows appears several
            // times. CustomerName stays null when CariIsim is null.
            var data = await _db.RestaurantAdisyonKasa
                .Join(
                    _db.RestaurantAdisyonUst,
                    c => c.AdisyonNo,
                    z => z.AdisyonNo,
                    (c, z) => new { c, z }
                )
                .Where(x =>
                    x.z.DuzenlemeTarihi >= startDate &&
                    x.z.DuzenlemeTarihi <= endDate &&
                    x.c.Tur == "Veresiye"
                )
                .Select(x => new CreditSalesItemDto
                {
                    CustomerName = x.z.CariIsim,
                    Amount = x.c.Tutar
                })
                .ToListAsync(cancellationToken);

            // Null amounts count as 0, and an empty list gives 0; amounts 200, null and 50 give
            // 250.
            var total = data.Sum(x => x.Amount ?? 0);

            var responseDto = new CreditSalesResponse
            {
                Total = total,
                Data = data
            };

            return Response<CreditSalesResponse>.SuccessResult(responseDto);
        }
    }
}
