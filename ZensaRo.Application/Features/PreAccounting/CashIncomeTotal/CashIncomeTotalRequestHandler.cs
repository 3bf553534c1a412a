/*
 * Returns incoming (CashIncomeTotal) or outgoing (CashExpenseTotal) cash-register movements in a
 * date range, after normalising and checking the date and time text, and fails with a message
 * rather than throwing on bad input. Dates pass through NormalizeDateString and then TryParseDate,
 * times through NormalizeTime, and the resulting window filters non-deleted movements of type 'G'
 * or 'C'.
 */
using ZensaRo.Application.Features.PreAccounting.CashIncomeTotal;
using ZensaRo.Application.Features.PreAccounting.CashExpenseTotal;
using ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.PreAccounting.CashIncomeTotal;

public class CashIncomeTotalRequestHandler : IRequestHandler<CashIncomeTotalRequest, Response<CashIncomeTotalResponse>>,
    IRequestHandler<CashExpenseTotalRequest, Response<CashExpenseTotalResponse>>
{
    AppDbContext dbContext;

    public CashIncomeTotalRequestHandler(AppDbContext db)
    {
        dbContext = db;
    }

    public Task<Response<CashIncomeTotalResponse>> Handle(CashIncomeTotalRequest request, CancellationToken cancellationToken)
        => Run(request.StartDate, request.EndDate, request.StartTime, request.EndTime, 'G', data => new CashIncomeTotalResponse { Data = data }, cancellationToken);

    public Task<Response<CashExpenseTotalResponse>> Handle(CashExpenseTotalRequest request, CancellationToken cancellationToken)
        => Run(request.StartDate, request.EndDate, request.StartTime, request.EndTime, 'C', data => new CashExpenseTotalResponse { Data = data }, cancellationToken);

    private async Task<Response<T>> Run<T>(string startText, string endText, string? startTimeText, string? endTimeText, char hareketTipi,
        Func<List<DayEndItemDto>, T> result, CancellationToken cancellationToken)
    {
        var startDateStr = NormalizeDateString(startText);
        var endDateStr = NormalizeDateString(endText);

        // If either date fails to parse, the request stops before any database access.
        if (!TryParseDate(startDateStr, out var startDate) || !TryParseDate(endDateStr, out var endDate))
            return Response<T>.Fail("Geçersiz tarih formatı. Örnek: 10.01.2025 veya 2025-01-10");

        var start = startDate.Date;
        var end = endDate.Date;

        var startTime = NormalizeTime(startTimeText);
        var endTime = NormalizeTime(endTimeText);

        if (startTime == null && !string.IsNullOrWhiteSpace(startTimeText))
            return Response<T>.Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");
        if (endTime == null && !string.IsNullOrWhiteSpace(endTimeText))
            return Response<T>.Fail("Geçersiz bitiş saati formatı (örn: 18:00 veya 18:00:00).");

        DateTime filterStart, filterEnd;

        // A time window applies only when at least one time is given and the two differ. For
        // example, 10.01.2025 08:00 to 10.01.2025 18:00 filters 08:00:00 to 18:00:00, and a start
        // time given alone runs to 23:59:59 on the end date.
        if ((startTime.HasValue || endTime.HasValue) && startTime != endTime)
        {
            filterStart = start.Add(startTime ?? TimeSpan.Zero);
            filterEnd = end.Add(endTime ?? new TimeSpan(23, 59, 59));
        }
        else
        {
            // With no times, or two equal times, whole days are used: from midnight of the start
            // date to the last tick before midnight after the end date.
            filterStart = start;
            filterEnd = end.AddDays(1).AddTicks(-1);
        }

        var data = await dbContext.KasaHareketleri
            .Where(c => c.Silindi != true &&
                   c.HareketTipi == hareketTipi &&
                   c.IslemTarihi >= filterStart &&
                   c.IslemTarihi <= filterEnd)
            .Select(c => new DayEndItemDto
            {
                CaseName = "",
                MovementType = c.HareketTipi != null ? c.HareketTipi.ToString() : null,
                TransactionDate = c.IslemTarihi,
                DocumentNo = c.BelgeNo,
                Description = c.Aciklama,
                Amount = c.Tutar
            })
            .ToListAsync(cancellationToken);

        return Response<T>.SuccessResult(result(data));
    }

    private static readonly string[] DateFormats = new[]
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy", "d/M/yyyy", "d/M/yy"
    };

    private static TimeSpan? NormalizeTime(string? time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        // A non-blank value that TimeSpan cannot parse returns null, and Handle tells this apart
        // from blank input by checking the raw text again.
        time = time.Trim();
        if (!time.Contains(':')) time += ":00";
        if (TimeSpan.TryParse(time, out var ts)) return ts;
        return null;
    }

    private static string NormalizeDateString(string? value)
    {
        if (string.IsNullOrWhiteSpace(value)) return "";
        // Turns a letter z into a colon and two dot-like Unicode characters into ASCII periods, so
        // the dot-separated formats can match.
        return value.Replace("z", ":").Trim().Replace('․', '.').Replace('．', '.');
    }

    private static bool TryParseDate(string? value, out DateTime result)
    {
        result = default;
        if (string.IsNullOrWhiteSpace(value)) return false;
        // The exact formats are tried first, so day-first text such as 10.01.2025 reads as 10
        // January; the invariant-culture general parse runs only when none of them match.
        return DateTime.TryParseExact(value, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result)
               || DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);
    }
}
