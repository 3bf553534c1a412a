/*
 * Lists invoice turnover for a window given as date strings plus optional times. SQL Server first
 * returns up to 5000 invoices in the day range, newest first, with customer name and code. Deleted
 * or cancelled invoices and deleted or inactive customers are left out. In memory, each invoice's
 * date and time are then combined, and only invoices inside the exact start and end moments are
 * kept, at most 1000. Because the query compares only days, both caps keep the newest matches.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.PreAccounting.Turnover;

/// <summary>
/// Fatura ve Cariler tablolarından aday faturaları çeker, fatura tarihi ve saatine
/// göre filtreleyerek ciro listesini oluşturur.
/// </summary>
public class TurnoverRequestHandler : IRequestHandler<TurnoverRequest, Models.Response<TurnoverResponse>>
{
    private readonly AppDbContext _db;

    public TurnoverRequestHandler(AppDbContext db) => _db = db;

    public async Task<Models.Response<TurnoverResponse>> Handle(TurnoverRequest request, CancellationToken cancellationToken)
    {
        // 1) Tarih Parsing
        var startDateStr = request.StartDate.Replace("z", ":");
        var endDateStr   = request.EndDate.Replace("z", ":");
        // Both dates must parse after every 'z' becomes ':'. If either fails, a failed Response is
        // returned before any query runs.
        if (!DateTime.TryParse(startDateStr, out var sDate) || !DateTime.TryParse(endDateStr, out var eDate))
            return Models.Response<TurnoverResponse>.Fail("Invalid date format.");

        // 2) Saatleri parse et
        var startTs = ParseTime(string.IsNullOrWhiteSpace(request.StartTime) ? "00:00" : request.StartTime!.Trim(), isEnd: false);
        // Missing times cover the whole day. No start time gives 00:00:00. No end time gives
        // "23:59", which ParseTime with isEnd completes to 23:59:59.
        var endTs   = ParseTime(string.IsNullOrWhiteSpace(request.EndTime)   ? "23:59" : request.EndTime!.Trim(), isEnd: true);

        // .Date drops any time inside the date string, so only the parsed times set the bounds.
        var startDate = sDate.Date.Add(startTs);
        var endDate   = eDate.Date.Add(endTs);

        // The query receives date-only text as its {0} and {1} parameters, so it selects whole
        // days and the time bounds are applied afterwards.
        var startDateText = sDate.ToString("yyyy-MM-dd");
        var endDateText   = eDate.ToString("yyyy-MM-dd");

        // 3) SQL Server - Aday faturalar (Fatura tablosundan direkt çekiliyor)
        var sp1Candidates = await _db.Database.SqlQueryRaw<TurnoverCandidateRow>(
            @"
SELECT TOP (5000) c.FaturaTarihi,
    c.FaturaSaati AS FaturaSaatiTimeSpan,
    c.CariID, c.FaturaNo, c.FaturaTuru, c.Toplam, c.ToplamIskonto, c.HesaplananKdv, c.GenelToplam,
    z.CariIsim, z.CariKod
FROM Fatura c
INNER JOIN Cariler z ON c.CariID = z.CariID
WHERE c.FaturaTarihi >= {0} AND c.FaturaTarihi <= {1}
  AND (c.Silindi = 0 OR c.Silindi IS NULL)
  AND (c.FaturasiIptal = 0 OR c.FaturasiIptal IS NULL)
  AND (z.Silindi = 0 OR z.Silindi IS NULL)
  AND z.Durum = 1
ORDER BY c.FaturaTarihi DESC, c.FaturaID DESC", startDateText, endDateText).ToListAsync(cancellationToken);
        // 4) Tarih + saat filtrele
        var filtered = sp1Candidates
            .Select(x => new
            {
                x,
                invoiceDt = CalculateInvoiceDateTime(x.FaturaTarihi, x.FaturaSaatiTimeSpan, null as string)
            })
            .Where(x => x.invoiceDt.HasValue && x.invoiceDt >= startDate && x.invoiceDt <= endDate)
            .Take(1000)
            .Select(x => new TurnoverItemDto
            {
                CustomerId     = x.x.CariID,
                CustomerName   = x.x.CariIsim,
                CustomerCode   = x.x.CariKod,
                InvoiceDate    = x.invoiceDt,
                InvoiceNo      = x.x.FaturaNo,
                InvoiceType    = x.x.FaturaTuru,
                Total          = x.x.Toplam,
                TotalDiscount  = x.x.ToplamIskonto,
                CalculatedVat  = x.x.HesaplananKdv,
                GrandTotal     = x.x.GenelToplam
            })
            .ToList();
        return Models.Response<TurnoverResponse>.SuccessResult(new TurnoverResponse { Data = filtered });
    }
    /// <summary>
    /// Flutter'dan gelen saat formatları:
    ///   "09:00:00" → HH:mm:ss
    ///   "09z0z0"  → z ayraçları ':' ile değiştirilir (09:0:0)
    /// Hepsini tek sekilde parse edecek sekilde duzenlendi:
    /// </summary>
    private static TimeSpan ParseTime(string? timeStr, bool isEnd)
    {
        // "09z0z0" formatı da olabilir -> ':' ile değiştir
        var normalized = timeStr.Replace("z", ":");
        // Empty pieces are dropped, so "::30" leaves one part, and 30 becomes the hour, clamped to
        // 23.
        var parts = normalized.Split(':', StringSplitOptions.RemoveEmptyEntries);

        // Missing or non-numeric parts fall back to zero, and numbers are clamped, so "25:70" as a
        // start gives 23:59:00.
        int h = parts.Length > 0 && int.TryParse(parts[0], out var hv) ? Math.Clamp(hv, 0, 23) : 0;
        int m = parts.Length > 1 && int.TryParse(parts[1], out var mv) ? Math.Clamp(mv, 0, 59) : 0;
        // Without usable seconds, a start time gets 0 and an end time gets 59. So "18:40" as an
        // end becomes 18:40:59, and "09z0z0" as a start becomes 09:00:00.
        int s = parts.Length > 2 && int.TryParse(parts[2], out var sv)  ? Math.Clamp(sv, 0, 59) : (isEnd ? 59 : 0);

        return new TimeSpan(h, m, s);
    }

    // FaturaTarihi (DB) + FaturaSaati ile tam baz kullanıyor
    internal static DateTime? CalculateInvoiceDateTime(DateTime? faturaTarihi, TimeSpan? faturaSaatiTs, string? faturaSaatiStr)
    {
        // Invoices without a date give null, and the HasValue check in Handle drops them.
        if (!faturaTarihi.HasValue) return null;

        TimeSpan ts;
        // A stored time wins, and the string is parsed only when the time column is null. Handle
        // passes null for the string, so such invoices count as midnight.
        if (faturaSaatiTs.HasValue)
            return faturaTarihi.Value.Date.Add(faturaSaatiTs.Value);

        ts = ParseTime(string.IsNullOrWhiteSpace(faturaSaatiStr) ? "00:00" : faturaSaatiStr.Trim(), isEnd: false);
        return faturaTarihi.Value.Date.Add(ts);
    }
}

/// <summary>
/// Fatura tablosu üzerinden Turnover için aday fatura satırları.
/// </summary>
internal class TurnoverCandidateRow
{
    public DateTime? FaturaTarihi { get; set; }
    /// <summary>
    /// SqlQueryRaw maps columns to properties by name, so the query aliases FaturaSaati to
    /// FaturaSaatiTimeSpan.
    /// </summary>
    public TimeSpan? FaturaSaatiTimeSpan { get; set; }
    public int? CariID { get; set; }
    public string? FaturaNo { get; set; }
    public string? FaturaTuru { get; set; }
    public decimal? Toplam { get; set; }
    public decimal? ToplamIskonto { get; set; }
    public decimal? HesaplananKdv { get; set; }
    public decimal? GenelToplam { get; set; }
    public string? CariIsim { get; set; }
    public string? CariKod { get; set; }
}
