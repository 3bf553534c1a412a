/*
 * Builds the cash income report by turning two free-form date strings into instants, optionally
 * replacing their time of day, and then querying cash movements of type 'G' that are not marked
 * deleted and fall from the first to just before the second. If either date does not parse, it returns a
 * failure before touching the database. The same filter runs twice: once to sum the amounts and
 * once to list the rows, with each row's register name taken from a subquery.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using System.Text.RegularExpressions;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.CashIncomeList;

public class CashIncomeListRequestHandler(AppDbContext db) : IRequestHandler<CashIncomeListRequest, Response<CashIncomeListResponse>>
{
    AppDbContext _db = db;

    /// <summary>Tarih kısmında gün ile ay arasında iki nokta varsa (10:01.2025) onu noktaya (10.01.2025) çevirir; saat kısmına dokunmaz.</summary>
    static string NormalizeDatePart(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return value;
        var trimmed = value.Trim();
        var firstSpace = trimmed.IndexOf(' ');
        var firstT = trimmed.IndexOf('T');
        // The date part ends at the first space or 'T', whichever comes first, or runs to the end
        // when neither is present: "10:01.2025 08:30" splits into "10:01.2025" and " 08:30".
        var datePartEnd = firstSpace >= 0 && firstT >= 0 ? Math.Min(firstSpace, firstT) : firstSpace >= 0 ? firstSpace : firstT >= 0 ? firstT : trimmed.Length;
        var datePart = trimmed[..datePartEnd];
        var rest = datePartEnd < trimmed.Length ? trimmed[datePartEnd..] : "";
        // The pattern is anchored at the start, so "2025-01-10" and the time part after the split
        // never match.
        var normalizedDatePart = Regex.Replace(datePart, @"^(\d{1,2}):(\d{1,2})\.", "$1.$2.");
        return normalizedDatePart + rest;
    }

    public async Task<Response<CashIncomeListResponse>> Handle(CashIncomeListRequest request, CancellationToken cancellationToken)
    {
        // Every lowercase 'z' becomes a colon before normalizing, so "10z01.2025" ends up as
        // "10.01.2025"; an uppercase 'Z' is left alone.
        var startTrim = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var endTrim = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var startNorm = NormalizeDatePart(startTrim);
        var endNorm = NormalizeDatePart(endTrim);

        DateTime startDate, endDate;
        if (!DateTime.TryParseExact(startNorm, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate) ||
            !DateTime.TryParseExact(endNorm, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate))
        {
            return Response<CashIncomeListResponse>.Fail("Invalid date/time format. Example: 10.01.2025, 2025-01-10, 10.01.2025 08:30 or 2025-01-10T14:00:00");
        }

        // A blank or unparseable time is ignored without error, so the parsed time stays (midnight
        // for date-only formats); "10.01.2025" with StartTime "08:30" gives 2025-01-10 08:30.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTimeSpan))
            startDate = startDate.Date.Add(startTimeSpan);
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTimeSpan))
            endDate = endDate.Date.Add(endTimeSpan);
        else if (endNorm.IndexOfAny(new[] { ' ', 'T' }) < 0)
            endDate = endDate.Date.AddDays(1);

        // The start bound is inclusive and the end bound exclusive: an EndDate of "10.01.2025" with
        // no EndTime stops at the next midnight, which keeps that whole day.
        var baseQuery = _db.KasaHareketleri
            .Where(c =>
                c.Silindi != true &&
                c.HareketTipi == 'G' &&
                c.IslemTarihi != null &&
                c.IslemTarihi.Value >= startDate &&
                c.IslemTarihi.Value < endDate);

        // A null Tutar counts as zero, so an empty result gives a total of 0, not null.
        var total = await baseQuery.SumAsync(c => c.Tutar ?? 0, cancellationToken);

        var data = await baseQuery
            .Select(c => new CashIncomeListItemDto
            {
                CaseName = _db.Kasalar.Where(z => z.KasaID == c.KasaID).Select(z => z.KasaIsim).FirstOrDefault(),
                MovementType = c.HareketTipi.HasValue ? c.HareketTipi.ToString() : null,
                TransactionDate = c.IslemTarihi,
                DocumentNo = c.BelgeNo,
                Description = c.Aciklama,
                Amount = c.Tutar
            })
            .ToListAsync(cancellationToken);

        return Response<CashIncomeListResponse>.SuccessResult(new CashIncomeListResponse
        {
            Total = total,
            Data = data
        });
    }

    static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy",
        "dd.MM.yyyy HH:mm", "dd.MM.yyyy HH:mm:ss", "d.M.yyyy H:mm", "d.M.yyyy HH:mm",
        "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss", "dd/MM/yyyy HH:mm", "dd/MM/yyyy HH:mm:ss"
    };
}
