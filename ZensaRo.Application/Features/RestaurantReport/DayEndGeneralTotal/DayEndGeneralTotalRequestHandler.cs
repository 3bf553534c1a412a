/*
 * Sums and lists sales invoices recorded between two instants. Handle cleans the date strings,
 * repairs a mistyped separator with NormalizeDatePart, parses them against DateFormats, and then
 * lets StartTime and EndTime replace the clock part. One filtered query is built once and run
 * twice, so the total and the rows always cover the same invoices. A parse failure returns a
 * failed Response before the database is touched.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;
using System.Text.RegularExpressions;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndGeneralTotal;

public class DayEndGeneralTotalRequestHandler : IRequestHandler<DayEndGeneralTotalRequest, Response<DayEndGeneralTotalResponse>>
{
    private readonly AppDbContext _db;

    public DayEndGeneralTotalRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    /// <summary>
    /// Fixes a date whose first separator was typed as a colon. The string is split at the first
    /// space or 'T', and only the leading date part is rewritten, so "10:01.2025 08:30" becomes
    /// "10.01.2025 08:30" while the colon in the time stays.
    /// </summary>
    private static string NormalizeDatePart(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return value;
        var s = value.Trim();
        var spaceIdx = s.IndexOf(' ');
        var tIdx = s.IndexOf('T');
        var splitAt = spaceIdx >= 0 && tIdx >= 0 ? Math.Min(spaceIdx, tIdx) : (spaceIdx >= 0 ? spaceIdx : (tIdx >= 0 ? tIdx : s.Length));
        var datePart = s.Substring(0, splitAt);
        var timePart = splitAt < s.Length ? s.Substring(splitAt) : "";
        var fixedDate = Regex.Replace(datePart, @"^(\d{1,2}):(\d{1,2})\.", "$1.$2.");
        return fixedDate + timePart;
    }

    public async Task<Response<DayEndGeneralTotalResponse>> Handle(DayEndGeneralTotalRequest request, CancellationToken cancellationToken)
    {
        // Every lowercase 'z' becomes ':', so "10.01.2025 08z30" turns into "10.01.2025 08:30";
        // uppercase 'Z' is left alone.
        var cleanedStartDate = (request.StartDate ?? string.Empty).Replace("z", ":").Trim();
        var cleanedEndDate = (request.EndDate ?? string.Empty).Replace("z", ":").Trim();
        var start = NormalizeDatePart(cleanedStartDate);
        var end = NormalizeDatePart(cleanedEndDate);

        // Both strings must match one of the patterns exactly; if either fails, no query runs.
        if (!DateTime.TryParseExact(start, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate)
            || !DateTime.TryParseExact(end, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<DayEndGeneralTotalResponse>.Fail("Invalid date/time format. Example: 10.01.2025, 2025-01-10, 10.01.2025 08:30 or 2025-01-10T14:00:00");
        }

        // Varsa StartTime / EndTime ile tarih aralığına saat ekle
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTimeSpan))
        {
            // Date drops any time given in StartDate, so StartDate "10.01.2025 08:30" with
            // StartTime "09:00" starts at 09:00; a StartTime that cannot be parsed is ignored.
            startDate = startDate.Date.Add(startTimeSpan);
        }
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTimeSpan))
        {
            endDate = endDate.Date.Add(endTimeSpan);
        }
        else if (end.IndexOfAny(new[] { ' ', 'T' }) < 0)
        {
            endDate = endDate.Date.AddDays(1);
        }

        // The start bound is inclusive and the end bound exclusive: dates 10.01.2025 to 11.01.2025
        // with no times match records from midnight on the 10th to before midnight on the 12th.
        var baseQuery = _db.Fatura.Where(c => (c.Silindi == 0 || c.Silindi == null) && c.FaturaTuru == "SF" && c.FaturaTipi == "R"
                                                && (c.FaturasiIptal != true) && (c.KayitTarihi != null && c.KayitTarihi.Value >= startDate && c.KayitTarihi.Value < endDate));

        // The cast together with ?? 0 makes invoices with a null GenelToplam count as zero.
        var total = await baseQuery.SumAsync(c => (decimal?)c.GenelToplam ?? 0, cancellationToken);

        // CaseName is always empty, and the rows come back in no set order.
        var data = await baseQuery
            .Select(c => new DayEndGeneralTotalItemDto
            {
                CaseName = "",
                MovementType = c.FaturaTipi,
                TransactionDate = c.KayitTarihi,
                DocumentNo = c.FaturaNo,
                Description = c.Aciklama1,
                Amount = c.GenelToplam
            })
            .ToListAsync(cancellationToken);

        return Response<DayEndGeneralTotalResponse>.SuccessResult(new DayEndGeneralTotalResponse
        {
            Total = total,
            Data = data
        });
    }

    /// <summary>
    /// "dd.MM.yyyy HH:mm" needs two-digit parts, while "d.M.yyyy H:mm" also accepts single digits.
    /// </summary>
    private static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy",
        "dd.MM.yyyy HH:mm", "dd.MM.yyyy HH:mm:ss", "d.M.yyyy H:mm", "d.M.yyyy HH:mm",
        "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss",
        "dd/MM/yyyy HH:mm", "dd/MM/yyyy HH:mm:ss"
    };
}
