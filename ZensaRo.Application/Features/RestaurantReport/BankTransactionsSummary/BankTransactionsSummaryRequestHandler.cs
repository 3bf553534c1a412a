/*
 * Builds a per-account summary of bank income and expense within a date range. Handle parses the
 * text dates against a fixed list of layouts and optionally adds a time of day. It then runs one
 * grouped database query and wraps the list in a success response. A date that fails to parse
 * returns a failure response before any query runs.
 */
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.BankTransactionsSummary;

public class BankTransactionsSummaryRequestHandler: IRequestHandler<BankTransactionsSummaryRequest, Response<BankTransactionsSummaryResponse>>
{
    private readonly AppDbContext db;

    public BankTransactionsSummaryRequestHandler(AppDbContext db)
    {
        this.db = db;
    }
    /// <summary>
    /// Accepted date layouts, all tried by TryParseExact; none includes a time, so a parsed date
    /// always starts at midnight.
    /// </summary>
    private static readonly string[] DateFormats =
    [
        "dd.MM.yyyy",
        "d.M.yyyy",
        "dd.MM.yy",
        "d.M.yy",
        "yyyy-MM-dd",
        "dd/MM/yyyy"
    ];
    public async Task<Response<BankTransactionsSummaryResponse>> Handle(BankTransactionsSummaryRequest request, CancellationToken cancellationToken)
    {
        // A null date becomes an empty string, which matches no layout and so leads to the
        // invalid-format failure; any lowercase "z" is turned into a colon before parsing.
        var startDateStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var endDateStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

        if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
            return Response<BankTransactionsSummaryResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");

        // A missing or unparseable start time leaves the start at midnight, and a missing or
        // unparseable end time extends the end to the following midnight; a valid one replaces
        // the time part of the date.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTime))
            startDate = startDate.Date.Add(startTime);
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTime))
            endDate = endDate.Date.Add(endTime);
        else
            endDate = endDate.Date.AddDays(1);

        // The start bound is inclusive and the end bound exclusive: with EndDate "10.01.2025" and
        // no EndTime, endDate is 11.01.2025 00:00, so that day's transactions fall inside. Rows
        // with Silindi true are skipped, while null counts as not deleted.
        var query = db.BankaHareketleri.Where(c => c.IslemTarihi != null && c.IslemTarihi >= startDate && c.IslemTarihi < endDate && c.Silindi != true)
            .GroupBy(c => c.HesapID)
            .Select(s => new BankTransactionsSummaryItemDto
            {
                Account = db.BankaHesaplar
                .Where(z => z.ID == s.Key)
                .Select(z => z.HesapKodu)
                .FirstOrDefault(),
                Income = s.Where(t => t.GC == "G")
                .Sum(t => t.Tutar ?? 0),
                Expense = s.Where(t => t.GC == "C")
                .Sum(t => t.Tutar ?? 0),

            });

        var data = await query.ToListAsync(cancellationToken);

        return Response<BankTransactionsSummaryResponse>.SuccessResult(new BankTransactionsSummaryResponse
        {
            Data = data
        });
    }
}
