/*
 * Sums incoming card-terminal bank movements over a window built from the request. The dates are
 * cleaned and parsed, and any optional times are laid over them. If either date will not parse, a
 * failed Response comes back; otherwise one SUM query runs and its result is wrapped.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndPosIncomeTotal;

public class DayEndPosIncomeTotalRequestHandler : IRequestHandler<DayEndPosIncomeTotalRequest, Response<DayEndPosIncomeTotalResponse>>
{
    private readonly AppDbContext _db;

    public DayEndPosIncomeTotalRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<DayEndPosIncomeTotalResponse>> Handle(DayEndPosIncomeTotalRequest request, CancellationToken cancellationToken)
    {
        // Each lowercase z becomes a colon and outer whitespace is dropped; a null date becomes
        // empty and fails the parse below.
        var startDateClean = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var endDateClean = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

        // Both dates must match one of DateFormats exactly, for example 10.01.2025, 1.2.25 or
        // 2025-01-10, and they come out at midnight.
        if (!DateTime.TryParseExact(startDateClean, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endDateClean, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endDate))
        {
            return Response<DayEndPosIncomeTotalResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
        }

        // A valid time replaces midnight, so 10.01.2025 with 08:30 gives 08:30 that day; an
        // unparsable time is ignored.
        if (!string.IsNullOrWhiteSpace(request.StartTime) &&
            TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), System.Globalization.CultureInfo.InvariantCulture, out var st))
            startDate = startDate.Date.Add(st);

        // Without a valid end time the end bound is the next midnight, so the whole end day counts.
        if (!string.IsNullOrWhiteSpace(request.EndTime) &&
            TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), System.Globalization.CultureInfo.InvariantCulture, out var et))
            endDate = endDate.Date.Add(et);
        else
            endDate = endDate.Date.AddDays(1);

        // The start bound is inclusive and the end bound exclusive, and only incoming G rows not
        // flagged deleted count, with a null Tutar adding zero.
        var total = await _db.BankaHareketleri
            .Where(c => c.IslemTipi == "Pos" && c.GC == "G" && c.Silindi != true && c.KayitTarihi != null && c.KayitTarihi.Value >= startDate && c.KayitTarihi.Value < endDate)
            .SumAsync(c => c.Tutar ?? 0, cancellationToken);

        return Response<DayEndPosIncomeTotalResponse>.SuccessResult(new DayEndPosIncomeTotalResponse { Total = total });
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
