/*
 * Lists incoming card-terminal payments for a date range, with optional times, together with their
 * sum. Dates are parsed against several fixed formats, and a valid time replaces the midnight time
 * of day. One shared query then feeds both a database-side sum and the projected row list, so the
 * total and the rows use the same filter.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.IncomePosList;

public class IncomePosListRequestHandler : IRequestHandler<IncomePosListRequest, Response<IncomePosListResponse>>
{
    private readonly AppDbContext _db;

    public IncomePosListRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    /// <summary>
    /// Tried with the invariant culture, and the day comes before the month in every day-first
    /// pattern, so 10.01.2025 is read as 10 January.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

    public async Task<Response<IncomePosListResponse>> Handle(IncomePosListRequest request, CancellationToken cancellationToken)
    {
        var startNorm = (request.StartDate?.Replace("z", ":")?.Trim()) ?? "";
        var endNorm = (request.EndDate?.Replace("z", ":")?.Trim()) ?? "";
        // If either date fails every format, the request ends with a failure response before any
        // query runs.
        if (!DateTime.TryParseExact(startNorm, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endNorm, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endDate))
        {
            return Response<IncomePosListResponse>.Fail(new[] { "Invalid date format. Example: 10.01.2025 or 2025-01-10" });
        }

        // Without a valid time the start bound stays at midnight; for example, start 10.01.2025 with
        // 08:00 becomes 2025-01-10 08:00.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), System.Globalization.CultureInfo.InvariantCulture, out var startTime))
            startDate = startDate.Date.Add(startTime);
        // The start bound is inclusive and the end bound exclusive; without a valid end time the
        // whole end day is included.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), System.Globalization.CultureInfo.InvariantCulture, out var endTime))
            endDate = endDate.Date.Add(endTime);
        else
            endDate = endDate.Date.AddDays(1);

        // Base filter for POS income
        var baseQuery = _db.BankaHareketleri
            .Where(c => c.IslemTarihi != null
                && c.IslemTarihi.Value >= startDate
                && c.IslemTarihi.Value < endDate
                && c.Silindi != true
                && c.IslemTipi == "Pos"
                && c.GC == "G");

        // Total sum for all rows
        var total = await baseQuery.SumAsync(c => (decimal?)c.Tutar ?? 0m, cancellationToken);

        // Projected detail rows
        var data = await baseQuery
            .Select(c => new IncomePosListItemDto
            {
                CaseName = "",                    // Kasa Adı
                MovementType = c.IslemTipi,       // Hareket Tipi
                TransactionDate = c.IslemTarihi,  // İşlem Tarihi
                DocumentNo = c.BelgeNo,           // Belge No
                Description = c.Aciklama,         // Aciklama
                Amount = c.Tutar                  // Tutar
            })
            .ToListAsync(cancellationToken);

        // Total is never null here, because null amounts count as zero and an empty set sums to
        // zero.
        var response = new IncomePosListResponse
        {
            Total = total,
            Data = data
        };

        return Response<IncomePosListResponse>.SuccessResult(response);
    }
}
