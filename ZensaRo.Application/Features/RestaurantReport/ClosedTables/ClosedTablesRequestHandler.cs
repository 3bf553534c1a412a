/*
 * Builds the closed-tables list for a date range with optional times. Handle parses the range and
 * loads invoice headers with one SQL query. It then fetches their items and their cash-desk and
 * card-terminal records in parameterised follow-up queries keyed on AdisyonNo and FaturaNo. The
 * results are joined in memory: items are grouped per AdisyonNo, payment sources become ordinal
 * sets, and each header becomes one row with a payment label.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

namespace ZensaRo.Application.Features.RestaurantReport.ClosedTables;

public class ClosedTablesRequestHandler : IRequestHandler<ClosedTablesRequest, Response<ClosedTablesResponse>>
{
    /// <summary>
    /// Exact shapes that TryParseExact accepts with the invariant culture. For example,
    /// "10.01.2025" matches dd.MM.yyyy, "1.2.25" matches d.M.yy and "2025-01-10" matches
    /// yyyy-MM-dd.
    /// </summary>
    static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

    private AppDbContext _db;
    public ClosedTablesRequestHandler(AppDbContext db)
    {
        _db = db;
    }
    /// <summary>Geçmiş Adisyon Listesi – Kapanmış adisyonlar (tablo kapatılmış siparişler)</summary>
    public async Task<Response<ClosedTablesResponse>> Handle(ClosedTablesRequest request, CancellationToken cancellationToken)
    {
        var startStr = (request.StartDate ?? "").Replace("z", ":").Trim();
        var endStr = (request.EndDate ?? "").Replace("z", ":").Trim();

        if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDctorValue) ||
            !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDateValue))
        {
            return Response<ClosedTablesResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
        }
        var startDate = startDctorValue.Date;
        var endDate = endDateValue.Date;
        // Blank times count as not given (null). An unparsable time comes back as an empty string,
        // which the next two checks turn into a failure.
        var startTimeNormalized = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime);
        var endTimeNormalized = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime);
        if (startTimeNormalized != null && startTimeNormalized.Length == 0)
            return Response<ClosedTablesResponse>.Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");
        if (endTimeNormalized != null && endTimeNormalized.Length == 0)
            return Response<ClosedTablesResponse>.Fail("Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59).");
        // Start defaults to midnight of the start date, and a given time is added to it, so
        // 10.01.2025 with "08:00" gives 2025-01-10 08:00:00.
        var startDateTime = startDate.Add(startTimeNormalized != null ? TimeSpan.Parse(startTimeNormalized) : TimeSpan.Zero);
        // End defaults to the last tick of the end date, so 10.01.2025 without a time gives
        // 2025-01-10 23:59:59.9999999 and includes the whole day. With "23:59" the range stops at
        // 23:59:00.
        var endDateTime = endTimeNormalized != null ? endDate.Add(TimeSpan.Parse(endTimeNormalized)) : endDate.AddDays(1).AddTicks(-1);
        // Returns one row per type-R, non-deleted invoice whose header has Acik = 0, IptalEdildi
        // not 1, and an invoice KayitTarihi within both inclusive bounds. Tutar sums the invoice's
        // StokHareketleri lines and is 0 when there are none. The LEFT JOIN keeps rows with no
        // table, while a table named PAKET (after trimming spaces and CR/LF) is dropped, as are
        // rows with the fixed Aciklama1 text.
        const string headerSql = @"SELECT ru.AdisyonNo,
       ru.MasaID,
       m.MasaAdi AS TableName,
       ru.CariIsim,
       CAST(ISNULL((SELECT SUM(sh.KdvliIndirimliTutar)
                    FROM StokHareketleri sh
                    WHERE sh.UstID = f.FaturaID), 0) AS DECIMAL(18, 2)) AS Tutar,
       ru.KayitTarihi,
       ru.DuzenlemeTarihi,
       f.FaturaNo
FROM Fatura f
INNER JOIN RestaurantAdisyonUst ru ON ru.FaturaID = f.FaturaID
LEFT JOIN RestaurantMasalar m ON ru.MasaID = m.ID
WHERE (f.Aciklama1 IS NULL OR f.Aciklama1 <> N'Restorant Üretilen Ürün Çıkışı')
  AND (m.MasaAdi IS NULL OR LTRIM(RTRIM(REPLACE(REPLACE(m.MasaAdi, NCHAR(13), N''), NCHAR(10), N''))) <> N'PAKET')
  AND f.FaturaTipi = 'R'
  AND f.Silindi = 0
  AND ru.Acik = 0
  AND (ru.IptalEdildi IS NULL OR ru.IptalEdildi <> 1)
  AND f.KayitTarihi >= {0}
  AND f.KayitTarihi <= {1}";
        // SqlQueryRaw turns {0} and {1} into parameters and maps columns onto
        // ClosedTablesHeaderRow by name, which is why TableName and Tutar are aliased.
        var headers = await _db.Database
            .SqlQueryRaw<ClosedTablesHeaderRow>(headerSql, startDateTime, endDateTime)
            .ToListAsync(cancellationToken);
        // Distinct non-empty keys drive the follow-up queries. A header with no AdisyonNo gets no
        // items, and one with no FaturaNo gets no payment match.
        var adisyonNos = headers.Select(x =>x.AdisyonNo).Where(a =>!string.IsNullOrEmpty(a)).Distinct().ToList();
        var faturaNos = headers.Select(x =>x.FaturaNo).Where(n =>  !string.IsNullOrEmpty(n)).Distinct().ToList();
        List<ClosedTablesKalemRow> kalemList;
        // With no header numbers, the item query is skipped, since it would otherwise have an
        // empty IN list.
        if (adisyonNos.Count == 0)
        {
            kalemList = new List<ClosedTablesKalemRow>();
        }
        else
        {
            // Builds one placeholder per value; for example, three numbers give "{0},{1},{2}", so
            // each number is sent as a parameter rather than inlined.
            var inClauseAdisyon = string.Join(",", adisyonNos.Select((_, i) => "{" + i + "}"));
            var kalemSql = "SELECT AdisyonNo, StokIsim, Miktar, Silindi, Aciklama FROM RestaurantAdisyonKalem WHERE AdisyonNo IN (" + inClauseAdisyon + ")";
            kalemList = await _db.Database
                .SqlQueryRaw<ClosedTablesKalemRow>(kalemSql, adisyonNos.Cast<object>().ToArray())
                .ToListAsync(cancellationToken);
        }
        // Ordinal sets make the BelgeNo-to-FaturaNo match exact and case-sensitive. The sets stay
        // empty when there are no invoice numbers.
        var posSet = new HashSet<string>(StringComparer.Ordinal);
        var kasaSet = new HashSet<string>(StringComparer.Ordinal);
        if (faturaNos.Count > 0)
        {
            var inClauseFatura = string.Join(",", faturaNos.Select((_, i) => "{" + i + "}"));
            // A FaturaNo found as a BelgeNo in BankaHareketleri counts as a card-terminal payment,
            // and one found in KasaHareketleri counts as a cash-desk payment. Only presence is
            // checked, not amounts.
            var posSql = "SELECT DISTINCT BelgeNo FROM BankaHareketleri WHERE BelgeNo IN (" + inClauseFatura + ")";
            var posList = await _db.Database
                .SqlQueryRaw<BelgeNoRow>(posSql, faturaNos.Cast<object>().ToArray())
                .ToListAsync(cancellationToken);
            var kasaSql = "SELECT DISTINCT BelgeNo FROM KasaHareketleri WHERE BelgeNo IN (" + inClauseFatura + ")";
            var kasaList = await _db.Database
                .SqlQueryRaw<BelgeNoRow>(kasaSql, faturaNos.Cast<object>().ToArray())
                .ToListAsync(cancellationToken);
            foreach (var dr in posList.Where(x => !string.IsNullOrEmpty(x.BelgeNo)))
                posSet.Add(dr.BelgeNo!);
            foreach (var dr in kasaList.Where(x => !string.IsNullOrEmpty(x.BelgeNo)))
                kasaSet.Add(dr.BelgeNo!);
        }
        // Groups items into one list per AdisyonNo, and a null Silindi becomes false.
        var kalemByAdisyon = kalemList
            .Select(x => (x.AdisyonNo, item: new ClosedTableStockItemDto
            {
                StockName = x.StokIsim,
                Quantity = x.Miktar,
                IptalEdildi = x.Silindi ?? false,
                IptalSebebi = x.Aciklama
            }))
            .GroupBy(x => x.AdisyonNo ?? "", y => y.item)
            .ToDictionary(g => g.Key, g => g.ToList());
        var dtos = headers.Select(h =>
        {
            // Labels by presence: neither set gives "Tahsilat YOK", only the cash set gives
            // "Kasa", only the card set gives "POS", and both give "Kasa ve POS".
            var hasPos = !string.IsNullOrEmpty(h.FaturaNo) && posSet.Contains(h.FaturaNo!);
            var hasKasa = !string.IsNullOrEmpty(h.FaturaNo) && kasaSet.Contains(h.FaturaNo!);
            string paymentStatus;
            if (!hasPos && !hasKasa) paymentStatus = "Tahsilat YOK";
            else if (hasKasa && !hasPos) paymentStatus = "Kasa";
            else if (!hasKasa && hasPos) paymentStatus = "POS";
            else paymentStatus = "Kasa ve POS";
            // A header whose AdisyonNo has no items gets a new empty list, so Items is never null.
            return new ClosedTablesItemDto
            {
                TableName = h.TableName,
                CustomerName = h.CariIsim,
                Amount = h.Tutar,
                OpenDate = h.KayitTarihi,
                CloseDate = h.DuzenlemeTarihi,
                PaymentStatus = paymentStatus,
                Items = kalemByAdisyon.TryGetValue(h.AdisyonNo ?? "", out var dto) ? dto : new List<ClosedTableStockItemDto>()
            };
        }).ToList();
        // Null amounts count as zero in the total, and TotalCount is the number of headers
        // returned.
        var totalAmount = dtos.Sum(x => x.Amount ?? 0);
        return Response<ClosedTablesResponse>.SuccessResult(new ClosedTablesResponse
        {
            Data = dtos,
            TotalCount = dtos.Count,
            TotalAmount = totalAmount
        });
    }
    /// <summary>
    /// Returns null when blank, hh:mm:ss when parsable ("8:5" gives "08:05:00"), and an empty
    /// string otherwise. Handle re-parses a non-empty result with TimeSpan.Parse.
    /// </summary>
    private static string? NormalizeTimeString(string time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        time = time.Trim();
        if (int.TryParse(time, NumberStyles.None, CultureInfo.InvariantCulture, out _)) time += ":00";

        if (TimeSpan.TryParse(time, out var ts))
            return ts.ToString("hh\\:mm\\:ss");
        return string.Empty;
    }
    /// <summary>SQL ile çekilen masa bilgileri (temel alanlar).</summary>
    private class ClosedTablesHeaderRow
    {
        /// <summary>
        /// Property names must match the header query's column names or aliases for SqlQueryRaw to
        /// fill them.
        /// </summary>
        public string? AdisyonNo { get; set; }
        public int? MasaID { get; set; }
        public string? TableName { get; set; }
        public string? CariIsim { get; set; }
        public decimal? Tutar { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
        public string? FaturaNo { get; set; }
    }

    /// <summary>SQL ile çekilen adisyon kalemleri.</summary>
    private class ClosedTablesKalemRow
    {
        public string? AdisyonNo { get; set; }
        public string? StokIsim { get; set; }
        public decimal? Miktar { get; set; }
        public bool? Silindi { get; set; }
        public string? Aciklama { get; set; }
    }

    /// <summary>Ödeme sorgularından dönen BelgeNo (POS / Kasa eşleştirmesi).</summary>
    private class BelgeNoRow
    {
        /// <summary>
        /// Rows with a null or empty BelgeNo are skipped before the sets are filled.
        /// </summary>
        public string? BelgeNo { get; set; }
    }
}
