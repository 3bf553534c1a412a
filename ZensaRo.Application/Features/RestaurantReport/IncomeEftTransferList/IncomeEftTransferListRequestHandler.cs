/*
 * Turns a request with date strings and optional times into the income bank movements in that
 * range and their summed amount. Dates are parsed against DateFormats, and a valid time moves its
 * bound forward from midnight. One filtered query is then run twice, once for the sum and once for
 * the rows. An unparseable date ends the call with a failed Response, while an unparseable time is
 * ignored, leaving the start at midnight and the end at the next midnight.
 */
using System.Globalization;
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.IncomeEftTransferList;

/// <summary>
/// GetIncomeEftTransferList
/// - Gelir hareket listesi (GC = G, IslemTipi != 'Pos', silinmemiş kayıtlar)
/// - Başlangıç (StartDate + opsiyonel StartTime) ve Bitiş (EndDate + opsiyonel EndTime) arası (>= start, &lt; end)
/// - Total = Tutar toplamı
/// </summary>
public class IncomeEftTransferListRequestHandler : IRequestHandler<IncomeEftTransferListRequest, Response<IncomeEftTransferListResponse>>
{
    private readonly AppDbContext _db;

    public IncomeEftTransferListRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<IncomeEftTransferListResponse>> Handle(IncomeEftTransferListRequest request, CancellationToken cancellationToken)
    {
        // A null date becomes empty and fails parsing below. Each lowercase z is turned into a
        // colon before trimming.
        var startDateStr = (request.StartDate ?? "").Replace("z", ":").Trim();
        var endDateStr = (request.EndDate ?? "").Replace("z", ":").Trim();

        // Each date must match one of DateFormats exactly under the invariant culture, so
        // 10.01.2025 and 2025-01-10 both give 10 January 2025. The first failure stops the check.
        if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<IncomeEftTransferListResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
        }

        // A time replaces the midnight of its date, so 10.01.2025 with 08:30 gives 10.01.2025
        // 08:30. With no end time the end bound is the midnight after EndDate, so that whole day
        // falls inside the range.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTime))
            startDate = startDate.Date.Add(startTime);
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTime))
            endDate = endDate.Date.Add(endTime);
        else
            endDate = endDate.Date.AddDays(1);

        // The start bound is inclusive and the end bound exclusive. Rows with no date, rows whose
        // Silindi is true, rows whose IslemTipi is "Pos" and rows whose GC is not "G" are left
        // out. A null Silindi still passes the filter.
        var query = _db.BankaHareketleri
            .Where(c => c.IslemTarihi != null && c.IslemTarihi.Value >= startDate && c.IslemTarihi.Value < endDate
                     && c.Silindi != true && c.IslemTipi != "Pos" && c.GC == "G");

        // Null amounts count as zero, and with no matching rows the sum is 0.
        var toplamTutar = await query.SumAsync(c => c.Tutar ?? 0, cancellationToken);

        var data = await query.Select(c => new IncomeEftTransferListItemDto
        {
            CaseName = "",
            MovementType = c.IslemTipi,
            TransactionDate = c.IslemTarihi,
            DocumentNo = c.BelgeNo,
            Description = c.Aciklama,
            Amount = c.Tutar
        }).ToListAsync(cancellationToken);

        return Response<IncomeEftTransferListResponse>.SuccessResult(new IncomeEftTransferListResponse
        {
            Total = toplamTutar,
            Data = data
        });
    }

    /// <summary>
    /// Both dates are parsed against these formats, and any format that matches is accepted.
    /// </summary>
    private static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy",
        "yyyy-MM-dd", "dd/MM/yyyy"
    };
}
