/*
 * Reports outgoing bank movements other than POS over a window built from the request. Date
 * parsing, the time overlay and the failure path work as in the income handler. One filtered query
 * is then run twice, once as a SUM and once as a projected list, and both results are returned
 * together.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndPosExpenseTotal;

public class DayEndPosExpenseTotalRequestHandler : IRequestHandler<DayEndPosExpenseTotalRequest, Response<DayEndPosExpenseTotalResponse>>
{
    private readonly AppDbContext _db;

    public DayEndPosExpenseTotalRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<DayEndPosExpenseTotalResponse>> Handle(DayEndPosExpenseTotalRequest request, CancellationToken cancellationToken)
    {
        // A lowercase z becomes a colon, and a null date becomes empty so that the parse fails.
        var startDateClean = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var endDateClean = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

        if (!DateTime.TryParseExact(startDateClean, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endDateClean, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endDate))
        {
            return Response<DayEndPosExpenseTotalResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
        }

        if (!string.IsNullOrWhiteSpace(request.StartTime) &&
            TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), System.Globalization.CultureInfo.InvariantCulture, out var st))
            startDate = startDate.Date.Add(st);

        if (!string.IsNullOrWhiteSpace(request.EndTime) &&
            TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), System.Globalization.CultureInfo.InvariantCulture, out var et))
            endDate = endDate.Date.Add(et);
        else
            endDate = endDate.Date.AddDays(1);

        // The query selects outgoing C rows of any type except Pos that are not flagged deleted
        // and fall from the start up to, not including, the end; it is only built here and
        // executes below.
        var baseQuery = _db.BankaHareketleri
            .Where(c => c.IslemTipi != "Pos" && c.GC == "C" && c.Silindi != true && c.KayitTarihi != null && c.KayitTarihi.Value >= startDate && c.KayitTarihi.Value < endDate);

        // This is a separate database round trip, where a null Tutar adds zero even though Amount
        // stays null in the list.
        var total = await baseQuery.SumAsync(c => c.Tutar ?? 0, cancellationToken);

        // Projection runs in the database, CaseName is always empty, and the row order is
        // unspecified because no OrderBy is applied.
        var data = await baseQuery.Select(c => new DayEndPosExpenseTotalItemDto
        {
            CaseName = "",
            MovementType = c.IslemTipi,
            TransactionDate = c.KayitTarihi,
            DocumentNo = c.BelgeNo,
            Description = c.Aciklama,
            Amount = c.Tutar
        }).ToListAsync(cancellationToken);

        var response = new DayEndPosExpenseTotalResponse
        {
            Total = total,
            Data = data
        };

        return Response<DayEndPosExpenseTotalResponse>.SuccessResult(response);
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
