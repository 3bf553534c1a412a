/*
 * Answers a domestic dispatch request with the same steps as the sales report: parse both dates
 * against DateFormats, normalize the optional times, and query Fatura for the inclusive day range
 * with FaturaTuru "SI" and no FaturaTipi filter. It then adds a time-of-day filter when needed,
 * loads the rows and sums them. A bad date or time returns Fail before any query.
 */
using ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Data.SqlClient;

namespace ZensaRo.Application.Features.PreAccounting.DomesticDispatchTotal;

public class DomesticDispatchTotalRequestHandler : IRequestHandler<DomesticDispatchTotalRequest, Response<DomesticDispatchTotalResponse>>
{
    private readonly AppDbContext _context;
    /// <summary>
    /// Tried with the invariant culture, so "10.01.2025", "5.1.25" and "2025-01-10" all parse;
    /// anything else fails the request.
    /// </summary>
    private static readonly string[] DateFormats = ["dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"];

    public DomesticDispatchTotalRequestHandler(AppDbContext db)
    {
        _context = db;
    }

    public async Task<Response<DomesticDispatchTotalResponse>> Handle(DomesticDispatchTotalRequest request, CancellationToken cancellationToken)
    {
        // Tarihleri parse et
        // z karakterini : ile değiştir (eski format desteği için)
        var startReq = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var endReq = request.EndDate?.Replace("z", ":")?.Trim() ?? "";
        if (!DateTime.TryParseExact(startReq, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var startDt)
            || !DateTime.TryParseExact(endReq, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var endDt))
            return Response<DomesticDispatchTotalResponse>.Fail(new[] { "Geçersiz tarih formatı. Örnek: 10.01.2025 veya 2025-01-10" });

        // Sadece tarih kısmını al (00:00'dan itibaren)
        DateTime startDateOnly = startDt.Date;

        // Bitiş tarihi için aynı gün bitimini kapsa (dahil)
        DateTime endDateOnly = endDt.Date;

        // A blank time gives null (no bound), an invalid one gives an empty string, and a valid
        // one gives hh:mm:ss, so "9:05" equals "09:05:00".
        string? normalizedStartTime = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime!);
        string? normalizedEndTime = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime!);
        if (normalizedStartTime != null && normalizedStartTime.Length == 0)
            return Response<DomesticDispatchTotalResponse>.Fail(new[] { "Geçersiz başlangıç saati formatı (örn: 09:00 veya 09:00:00)." });
        if (normalizedEndTime != null && normalizedEndTime.Length == 0)
            return Response<DomesticDispatchTotalResponse>.Fail(new[] { "Geçersiz bitiş saati formatı (örn: 18:00 veya 18:00:00)." });

        // Eğer başlangıç/bitiş saati verilmiş ve farklıysa saat aralığı uygula
        bool useTimeRange = (normalizedStartTime != null || normalizedEndTime != null) && normalizedStartTime != normalizedEndTime;

// Comparing date parts makes both ends inclusive whole days. Silindi of 0 or null means not
// deleted, and a null FaturasiIptal counts as not cancelled. A start after the end returns an
// empty list with a Total of 0.
var baseQuery = _context.Fatura
.Where(c =>
    c.FaturaTarihi != null
    && c.FaturaTarihi.Value.Date >= startDateOnly
    && c.FaturaTarihi.Value.Date <= endDateOnly
    && (c.Silindi == 0 || c.Silindi == null)
    && c.FaturaTuru == "SI"
    && c.FaturasiIptal != true)
        ;

        var query = baseQuery;

        // The bounds apply to FaturaSaati on each day rather than one continuous span, so
        // 09:00–18:00 over two days keeps those hours of both days. Any bound drops rows with a
        // null FaturaSaati, and equal bounds were already turned off above.
        if (useTimeRange)
        {
            if (normalizedStartTime != null && TimeSpan.TryParse(normalizedStartTime, out var startTs))
                query = query.Where(c => c.FaturaSaati != null && c.FaturaSaati >= startTs);
            if (normalizedEndTime != null && TimeSpan.TryParse(normalizedEndTime, out var endTs))
                query = query.Where(c => c.FaturaSaati != null && c.FaturaSaati <= endTs);
        }
        // Rows reuse the sales report's DayEndItemDto, and ToListAsync runs the query here.
        var result = await query.Select(c => new DomesticSalesTotal.DayEndItemDto
        {
            CaseName = "",
            MovementType = c.FaturaTipi,
            TransactionDate = c.FaturaTarihi,
            DocumentNo = c.FaturaNo,
            Description = c.CariIsim,
            Amount = c.GenelToplam
        }
).ToListAsync(cancellationToken);


        // Summed in memory with null amounts counted as 0: 200, null and 75.25 give 275.25.
        var totalAmountSum = result.Sum(x => x.Amount ?? 0m);

        return Response<DomesticDispatchTotalResponse>.SuccessResult(
            new DomesticDispatchTotalResponse
            {
                Data = result,
                Total = totalAmountSum
            }
        );


    }

    /// <summary>
    /// An empty result, not null, marks an invalid time so the caller can tell it from an absent
    /// one.
    /// </summary>
    private static string? NormalizeTimeString(string time)
    {
        if (string.IsNullOrWhiteSpace(time))
            return null;
        time = time.Trim();
        if (!time.Contains(':'))
            time += ":00";
        if (TimeSpan.TryParse(time, out var ts) && ts.Days == 0)
            return ts.ToString(@"hh\:mm\:ss");
        return string.Empty; // indicates invalid
    }
}
