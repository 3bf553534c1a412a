/*
 * Builds the check list report from raw SQL. The handler turns the date strings and optional times
 * into one inclusive range, then reads invoices of type 'R'/'SF' left-joined to their checks. Two
 * more queries sum the cash-register and bank movements for the returned invoice numbers. Those
 * two sums decide each row's payment status string. Invalid dates or times return a Fail response
 * before any database call; otherwise the result is a success, possibly with an empty list.
 */
using System.Globalization;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.CheckList;

/// <summary>
/// Uses the injected AppDbContext only for raw SQL and keeps no state between requests apart from
/// the static format table.
/// </summary>
public class CheckListRequestHandler(AppDbContext db) : IRequestHandler<CheckListRequest, Response<CheckListResponse>>
{
    /// <summary>
    /// TryParseExact tries these with the invariant culture, so '10.01.2025' and '2025-01-10' both
    /// give 10 January 2025. Slash input is read day-first, so '01/10/2025' is 1 October.
    /// </summary>
    private static readonly string[] DateFormats =
    {
        "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy",
        "yyyy-MM-dd", "dd/MM/yyyy"
    };

    public async Task<Response<CheckListResponse>> Handle(CheckListRequest request, CancellationToken cancellationToken)
    {
        // Null becomes an empty string, which then fails parsing; every lowercase 'z' is replaced
        // by ':' before trimming.
        var startDateStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
        var endDateStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

        // Both dates must parse, and either failure gives the same message. A start later than the
        // end is not rejected here; the WHERE clause then simply matches no rows.
        if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<CheckListResponse>.Fail("Geçersiz tarih formatı. Örn: 10.01.2025 veya 2025-01-10");
        }

        // After normalizing, a time is in one of three states: null when blank, empty when
        // unparsable, otherwise 'hh:mm:ss'. The empty state is what triggers the two failures
        // below.
        var startTimeNorm = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime);
        var endTimeNorm = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime);
        if (startTimeNorm != null && startTimeNorm.Length == 0)
            return Response<CheckListResponse>.Fail("Geçersiz başlangıç saati (örn: 08:00).");
        if (endTimeNorm != null && endTimeNorm.Length == 0)
            return Response<CheckListResponse>.Fail("Geçersiz bitiş saati (örn: 23:59).");

        // Example: StartDate '10.01.2025' with StartTime '8:30' gives 2025-01-10 08:30:00, and
        // without a time the range starts at midnight. Parse cannot fail here because the string
        // was produced from a TimeSpan.
        var startDateTime = startDate.Date + (startTimeNorm != null ? TimeSpan.Parse(startTimeNorm) : TimeSpan.Zero);
        // With no EndTime the end bound is 23:59:59 of the end date, and the SQL compares with <=.
        var endDateTime = endDate.Date + (endTimeNorm != null ? TimeSpan.Parse(endTimeNorm) : new TimeSpan(23, 59, 59));

        // Exclude cash receipts (nakit fiş) — the single SQL uses F.Aciklama3 for nakit fiş detection.
        string excludeCash = request.ExcludeCashReceipts ? " AND (F.Aciklama3 IN ('','Fatura') OR F.Aciklama3 IS NULL) " : "";
        // Use Fatura as base and LEFT JOIN to adisyon-related tables so edge cases (fatura without adisyon) are still included.
        var list = await db.Database.SqlQueryRaw<CheckListRow>(
            @"SELECT 
                F.Aciklama1 AS MasaAdi,
                CASE WHEN RU.IptalEdildi = 1 THEN N'İptal Edildi' WHEN RU.Acik = 1 THEN N'Açık' ELSE N'Kapalı' END AS FisDurumu,
                RU.AdisyonNo,
                RU.CariIsim,
                F.CariAdres AS CariAdres,
                CAST(ISNULL(RU.KisiSayisi,0) AS INT) AS KisiSayisi,
                CAST(F.AraToplam AS DECIMAL(18,2)) AS AraToplam,
                CAST(ISNULL((SELECT SUM(RK.Miktar*RK.Fiyat) FROM RestaurantAdisyonKalem RK WITH(NOLOCK) WHERE RK.AdisyonNo = RU.AdisyonNo AND RK.MasaID = RU.MasaID AND RK.Indirim = 100),0) AS DECIMAL(18,2)) AS IkramIndirim,
                RU.KayitYapanKullanici,
                CAST(F.IskontoTutari AS DECIMAL(18,2)) AS Indirim,
                CAST(F.GenelToplam AS DECIMAL(18,2)) AS Tutar,
                CAST(ISNULL((SELECT SUM(RK.Miktar*RK.Fiyat) FROM RestaurantAdisyonKalem RK WITH(NOLOCK) WHERE RK.AdisyonNo = RU.AdisyonNo AND RK.MasaID = RU.MasaID AND RK.Silindi = 1),0) AS DECIMAL(18,2)) AS IptalToplami,
                CONVERT(VARCHAR(24), RU.KayitTarihi, 120) AS AcilisTarihi,
                CONVERT(VARCHAR(8), RU.KayitTarihi, 108) AS AcilisSaati,
                CONVERT(VARCHAR(24), F.KayitTarihi, 120) AS KapanisTarihi,
                CONVERT(VARCHAR(8), F.KayitTarihi, 108) AS KapanisSaati,
                F.Aciklama1 AS Aciklama1, F.Aciklama2 AS Aciklama2, F.Aciklama3 AS Aciklama3, F.Aciklama4 AS Aciklama4,
                F.FaturaID AS FaturaID,
                RU.MasaID AS MasaID,
                F.FaturaNo AS FaturaNo,
                F.FaturaTuru AS FaturaTuru
             FROM Fatura F WITH(NOLOCK)
             LEFT JOIN RestaurantAdisyonUst RU WITH(NOLOCK) ON F.FaturaID = RU.FaturaID
             LEFT JOIN RestaurantMasalar RM WITH(NOLOCK) ON RM.ID = RU.MasaID
             WHERE F.KayitTarihi >= {0} AND F.KayitTarihi <= {1} AND F.Silindi = 0
               AND F.FaturaTipi = 'R' AND F.FaturaTuru = 'SF' " + excludeCash,
            startDateTime, endDateTime).ToListAsync(cancellationToken);

        // Build list of document numbers (FaturaNo) to lookup kasa/banka totals
        var faturaNos = list.Select(x => x.FaturaNo).Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();

        // Keys compare case-insensitively, so a movement whose BelgeNo differs from the invoice
        // number only in letter case still matches.
        var kasaByBelge = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        var bankaByBelge = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        // Skipped when no row has an invoice number, which also avoids sending an empty IN ()
        // list.
        if (faturaNos.Count > 0)
        {
            foreach (var chunk in faturaNos.Chunk(2000))
            {
            // Builds one numbered placeholder per distinct number in the batch; for example, three numbers give
            // '{0},{1},{2}'. EF Core turns each placeholder into a parameter bound to the value at
            // that index of the argument array, so the numbers never enter the SQL text.
            var inClause = string.Join(",", chunk.Select((_, i) => "{" + i + "}"));
            // Sums 'SF' cash movements per document number, treating a null Silindi as not deleted
            // and a null Tutar as zero.
            var kasaSql = "SELECT BelgeNo, SUM(ISNULL(Tutar,0)) AS Total FROM KasaHareketleri WITH(NOLOCK) WHERE (Silindi IS NULL OR Silindi <> 1) AND Tip = 'SF' AND BelgeNo IN (" + inClause + ") GROUP BY BelgeNo";
            var kasaRows = await db.Database.SqlQueryRaw<BelgeSumRow>(kasaSql, chunk.Cast<object>().ToArray()).ToListAsync(cancellationToken);
            // Rows without a BelgeNo are dropped, and a later row whose key matches under the
            // case-insensitive comparer overwrites the earlier one.
            foreach (var r in kasaRows.Where(x => !string.IsNullOrEmpty(x.BelgeNo)))
                kasaByBelge[r.BelgeNo] = r.Total;

            // Same aggregation over bank movements, reusing the placeholder list with the same
            // argument order.
            var bankaSql = "SELECT BelgeNo, SUM(ISNULL(Tutar,0)) AS Total FROM BankaHareketleri WITH(NOLOCK) WHERE (Silindi IS NULL OR Silindi <> 1) AND Tip = 'SF' AND BelgeNo IN (" + inClause + ") GROUP BY BelgeNo";
            var bankaRows = await db.Database.SqlQueryRaw<BelgeSumRow>(bankaSql, chunk.Cast<object>().ToArray()).ToListAsync(cancellationToken);
            foreach (var r in bankaRows.Where(x => !string.IsNullOrEmpty(x.BelgeNo)))
                bankaByBelge[r.BelgeNo] = r.Total;
            }
        }

        var responseList = list.Select(r =>
        {
            // A row with no invoice number, or an invoice with no movements, counts as 0 on both
            // sides.
            var kasaTotal = string.IsNullOrEmpty(r.FaturaNo) ? 0m : kasaByBelge.GetValueOrDefault(r.FaturaNo, 0m);
            var bankaTotal = string.IsNullOrEmpty(r.FaturaNo) ? 0m : bankaByBelge.GetValueOrDefault(r.FaturaNo, 0m);
            string odemeDurumu;
            // The status comes from the two sums. No invoice number gives an empty string. Only
            // cash above zero gives 'Kasa', only bank above zero gives 'POS', and both above zero
            // give 'Kasa ve POS'. Any other case gives 'Tahsilat YOK': cash 150 with bank 0 is
            // 'Kasa', but cash 100 with bank -20 is 'Tahsilat YOK'.
            if (string.IsNullOrEmpty(r.FaturaNo))
                odemeDurumu = string.Empty;
            else if (kasaTotal > 0m && bankaTotal == 0m)
                odemeDurumu = "Kasa";
            else if (bankaTotal > 0m && kasaTotal == 0m)
                odemeDurumu = "POS";
            else if (kasaTotal > 0m && bankaTotal > 0m)
                odemeDurumu = "Kasa ve POS";
            else
                odemeDurumu = "Tahsilat YOK";

            // Copies every query column except FaturaNo, which only drives the lookup, and
            // FaturaTuru, which the WHERE clause fixes to 'SF'.
            return new CheckListItemDto
            {
                MasaAdi = r.MasaAdi,
                FisDurumu = r.FisDurumu,
                AdisyonNo = r.AdisyonNo,
                CariIsim = r.CariIsim,
                CariAdres = r.CariAdres,
                KisiSayisi = r.KisiSayisi,
                AraToplam = r.AraToplam,
                IkramIndirim = r.IkramIndirim,
                KayitYapanKullanici = r.KayitYapanKullanici,
                Indirim = r.Indirim,
                Tutar = r.Tutar,
                IptalToplami = r.IptalToplami,
                AcilisTarihi = r.AcilisTarihi,
                AcilisSaati = r.AcilisSaati,
                KapanisTarihi = r.KapanisTarihi,
                KapanisSaati = r.KapanisSaati,
                Aciklama1 = r.Aciklama1,
                Aciklama2 = r.Aciklama2,
                Aciklama3 = r.Aciklama3,
                Aciklama4 = r.Aciklama4,
                FaturaID = r.FaturaID,
                MasaID = r.MasaID,
                OdemeDurumu = odemeDurumu
            };
        }).ToList();

        // Rows keep the database's return order, since the SQL has no ORDER BY.
        var response = new CheckListResponse { Data = responseList };
        return Response<CheckListResponse>.SuccessResult(response);
    }

    // Kasa/Banka totals per BelgeNo
    private class BelgeSumRow
    {
        /// <summary>
        /// Names match the BelgeNo and Total aliases of the sum queries, because SqlQueryRaw maps
        /// columns to properties by name.
        /// </summary>
        public string? BelgeNo { get; set; }
        public decimal Total { get; set; }
    }

    /// <summary>
    /// Each property maps by name to an alias in the main SELECT, so renaming either side breaks
    /// the mapping. Most are nullable because the left joins can leave the check columns empty.
    /// </summary>
    private class CheckListRow
    {
        public string? MasaAdi { get; set; }
        public string? FisDurumu { get; set; }
        public string? AdisyonNo { get; set; }
        public string? CariIsim { get; set; }
        public string? CariAdres { get; set; }
        public int? KisiSayisi { get; set; }
        public decimal? AraToplam { get; set; }
        public decimal? IkramIndirim { get; set; }
        public string? KayitYapanKullanici { get; set; }
        public decimal? Indirim { get; set; }
        public decimal? Tutar { get; set; }
        public decimal? IptalToplami { get; set; }
        public string? AcilisTarihi { get; set; }
        public string? AcilisSaati { get; set; }
        public string? KapanisTarihi { get; set; }
        public string? KapanisSaati { get; set; }
        public string? Aciklama1 { get; set; }
        public string? Aciklama2 { get; set; }
        public string? Aciklama3 { get; set; }
        public string? Aciklama4 { get; set; }
        public int? FaturaID { get; set; }
        public int? MasaID { get; set; }
        public string? FaturaNo { get; set; }
        public string? FaturaTuru { get; set; }
    }

    /// <summary>
    /// Returns null for blank input and an empty string when TimeSpan.TryParse rejects the text.
    /// Otherwise it returns a 'hh:mm:ss' string, so '8:30' becomes '08:30:00'.
    /// </summary>
    private static string? NormalizeTimeString(string time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        if (int.TryParse(time.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out _)) time = time.Trim() + ":00";
        if (TimeSpan.TryParse(time.Trim(), out var ts))
            return ts.ToString(@"hh\:mm\:ss");
        return string.Empty;
    }
}
