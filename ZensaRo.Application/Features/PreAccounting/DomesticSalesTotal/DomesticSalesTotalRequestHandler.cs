/*
 * Answers a domestic sales request in order: parse both dates against DateFormats, normalize the
 * optional times, query Fatura for the inclusive day range, add a time-of-day filter when needed,
 * then load the rows and sum them. A bad date or time returns Fail before the database is queried.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Data.SqlClient;

namespace ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;

public class DomesticSalesTotalRequestHandler : IRequestHandler<DomesticSalesTotalRequest, Response<DomesticSalesTotalResponse>>
{
    private readonly AppDbContext _context;
    /// <summary>
    /// Tried with the invariant culture, so "10.01.2025", "5.1.25" and "2025-01-10" all parse; any
    /// other shape fails the request.
    /// </summary>
    private static readonly string[] DateFormats = ["dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"];

    public DomesticSalesTotalRequestHandler(AppDbContext db)
    {
        _context = db;
    }

    public async Task<Response<DomesticSalesTotalResponse>> Handle(DomesticSalesTotalRequest request, CancellationToken cancellationToken)
    {
        // Tarihleri parse et
        // z karakterini : ile değiştir (eski format desteği için)
        var startReq = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var endReq = request.EndDate?.Replace("z", ":")?.Trim() ?? "";
        if (!DateTime.TryParseExact(startReq, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startDt)
            || !DateTime.TryParseExact(endReq, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endDt))
            return Response<DomesticSalesTotalResponse>.Fail(new[] { "Geçersiz tarih formatı. Örnek: 10.01.2025 veya 2025-01-10" });

        // Sadece tarih kısmını al (00:00'dan itibaren)
        DateTime startDateOnly = startDt.Date;

        // Bitiş tarihi için aynı gün bitimini kapsa (dahil)
        DateTime endDateOnly = endDt.Date;

        // A blank time maps to null (no bound), an invalid one to an empty string, and a valid one
        // to hh:mm:ss, so "9:05" and "09:05:00" compare equal.
        string? normalizedStartTime = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime!);
        string? normalizedEndTime = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime!);
        if (normalizedStartTime != null && normalizedStartTime.Length == 0)
            return Response<DomesticSalesTotalResponse>.Fail(new[] { "Geçersiz başlangıç saati formatı (örn: 09:00 veya 09:00:00)." });
        if (normalizedEndTime != null && normalizedEndTime.Length == 0)
            return Response<DomesticSalesTotalResponse>.Fail(new[] { "Geçersiz bitiş saati formatı (örn: 18:00 veya 18:00:00)." });

        // Eğer başlangıç/bitiş saati verilmiş ve farklıysa saat aralığı uygula
        bool useTimeRange = (normalizedStartTime != null || normalizedEndTime != null) && normalizedStartTime != normalizedEndTime;

        // Comparing only the date parts makes both ends inclusive whole days. Silindi of 0 or null
        // means not deleted, and a null FaturasiIptal counts as not cancelled. A start date after
        // the end date yields an empty list and a Total of 0.
        var baseQuery = _context.Fatura
.Where(c =>
    c.FaturaTarihi != null
    && c.FaturaTarihi.Value.Date >= startDateOnly
    && c.FaturaTarihi.Value.Date <= endDateOnly
    && (c.Silindi == 0 || c.Silindi == null)
    && c.FaturaTuru == "SF"
    && c.FaturaTipi == "F"
    && c.FaturasiIptal != true)
        ;

        var query = baseQuery;

        // The bounds apply to FaturaSaati on each day of the range, so 09:00–18:00 over three days
        // keeps those hours of each day. Any bound drops rows whose FaturaSaati is null.
        if (useTimeRange)
        {
            // The normalized text always parses back to the TimeSpan compared here.
            if (normalizedStartTime != null && TimeSpan.TryParse(normalizedStartTime, out var startTs))
                query = query.Where(c => c.FaturaSaati != null && c.FaturaSaati >= startTs);
            if (normalizedEndTime != null && TimeSpan.TryParse(normalizedEndTime, out var endTs))
                query = query.Where(c => c.FaturaSaati != null && c.FaturaSaati <= endTs);
        }
        var result = await query.Select(c => new DayEndItemDto
        {
            CaseName = "",
            MovementType = c.FaturaTipi,
            TransactionDate = c.FaturaTarihi,
            DocumentNo = c.FaturaNo,
            Description = c.CariIsim,
            Amount = c.GenelToplam
        }
).ToListAsync(cancellationToken);


        // Summed in memory with null amounts counted as 0: 100, null and 50.5 give 150.5.
        var totalAmountSum = result.Sum(x => x.Amount ?? 0m);

        return Response<DomesticSalesTotalResponse>.SuccessResult(
            new DomesticSalesTotalResponse
            {
                Data = result,
                Total = totalAmountSum
            }
        );


    }

    /// <summary>
    /// Returns an empty string rather than null for an invalid time, so callers can tell a bad time
    /// from an absent one.
    /// </summary>
    private static string? NormalizeTimeString(string time)
    {
        if (string.IsNullOrWhiteSpace(time))
            return null;
        time = time.Trim();
        if (!time.Contains(':'))
            time += ":00";
        if (TimeSpan.TryParse(time, out var ts))
            return ts.ToString(@"hh\:mm\:ss");
        return string.Empty; // indicates invalid
    }
}
