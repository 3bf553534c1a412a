/*
 * Sums the positive AltIskonto discount of every undeleted sales invoice (FaturaTuru SF) whose
 * KayitTarihi lies between two bounds, the same rows the discount list sums. The date strings are
 * normalized and parsed against DateFormats, and an optional time of day replaces the midnight
 * part of each bound. A single database aggregate then produces the total, which is returned in
 * a success Response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DiscountsTotal;

public class DiscountsTotalRequestHandler : IRequestHandler<DiscountsTotalRequest, Response<DiscountsTotalResponse>>
{
    private readonly AppDbContext _db;

    public DiscountsTotalRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<DiscountsTotalResponse>> Handle(
        DiscountsTotalRequest request,
        CancellationToken cancellationToken)
    {
        // Every lowercase z becomes a colon, and a null date becomes an empty string, which fails
        // parsing below instead of throwing.
        var startRaw = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var endRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

        // Both dates must match one of DateFormats exactly; if either fails, no query runs.
        if (!DateTime.TryParseExact(startRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<DiscountsTotalResponse>.Fail(["Invalid date format. Example: 10.01.2025 or 2025-01-10"]);
        }

        // A time that is blank or does not parse is ignored, so the start stays at midnight and the
        // end moves to the following midnight, taking in the whole end day.
        // Example: 10.01.2025 with 08:00 gives 2025-01-10 08:00.
        if (!string.IsNullOrWhiteSpace(request.StartTime) &&
            TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTime))
        {
            startDate = startDate.Date.Add(startTime);
        }

        if (!string.IsNullOrWhiteSpace(request.EndTime) &&
            TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTime))
        {
            endDate = endDate.Date.Add(endTime);
        }
        else
        {
            endDate = endDate.Date.AddDays(1);
        }

        // The start bound is inclusive and the end bound exclusive, deleted rows, rows without
        // KayitTarihi, other invoice types and rows without a discount above zero are skipped, and
        // a null discount counts as zero.
        var total = await _db.Fatura
            .Where(c => (c.Silindi == 0 || c.Silindi == null) &&
                        c.KayitTarihi != null &&
                        c.KayitTarihi.Value >= startDate &&
                        c.KayitTarihi.Value < endDate &&
                        c.FaturaTuru == "SF" &&
                        (c.AltIskonto ?? 0) > 0)
            .SumAsync(c => c.AltIskonto ?? 0, cancellationToken);

        return Response<DiscountsTotalResponse>.SuccessResult(new DiscountsTotalResponse { Total = total });
    }

    private static readonly string[] DateFormats =
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"
    };
}
