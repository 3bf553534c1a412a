/*
 * Lists open bills recorded in a date range, optionally narrowed by a start and end time. The
 * handler parses and checks the date and time strings and builds one continuous range from them.
 * It then runs three parameterised raw SQL reads in order: the bill headers, the table names for
 * their table IDs, and the line items for their bill numbers. The results are joined in memory,
 * bills whose table is named PAKET are dropped, and the count and total are taken from what
 * remains.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Globalization;

namespace ZensaRo.Application.Features.RestaurantReport.OpenTables;

/// <summary>
/// Açık masa adisyonlarını döner; tarih aralığı ve isteğe bağlı saat aralığı. EF (SqlQueryRaw, parametreli SQL) kullanır.
/// Masa adı RestaurantMasalar'dan (MasaAdi) map edilir; "PAKET" masaları hariç tutulur.
/// </summary>
public class OpenTablesRequestHandler : IRequestHandler<OpenTablesRequest, Response<OpenTablesResponse>>
{
    /// <summary>
    /// Scoped database context, used only for raw SQL reads through Database.SqlQueryRaw.
    /// </summary>
    private readonly AppDbContext _db;

    public OpenTablesRequestHandler(AppDbContext db) => _db = db;

    public async Task<Response<OpenTablesResponse>> Handle(OpenTablesRequest request, CancellationToken cancellationToken)
    {
        // Each lowercase 'z' becomes ':' before parsing. A null date becomes "" and then fails
        // TryParseExact below.
        var startStr = request.StartDate?.Replace("z", ":").Trim() ?? "";
        var endStr = request.EndDate?.Replace("z", ":").Trim() ?? "";
        // Both dates must match one of DateFormats exactly. If either fails, no query is run.
        if (!DateTime.TryParseExact(startStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start)
            || !DateTime.TryParseExact(endStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
            return Response<OpenTablesResponse>.Fail(["Invalid date format. Example: 10.01.2025 or 2025-01-10"]);

        var startDate = start.Date;
        var endDate = end.Date;

        // NormalizeTimeString gives three results: null means no time was given, "" means the text
        // would not parse, and otherwise a canonical "hh:mm:ss" string.
        var timeStart = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime);
        var timeEnd = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime);
        if (timeStart != null && timeStart.Length == 0)
            return Response<OpenTablesResponse>.Fail(["Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00)."]);
        if (timeEnd != null && timeEnd.Length == 0)
            return Response<OpenTablesResponse>.Fail(["Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59)."]);
        // The times bound the whole span once rather than each day. For example, 10.01.2025 at
        // 08:00 to 12.01.2025 at 18:00 gives 2025-01-10 08:00 to 2025-01-12 18:00. With no end
        // time, the end becomes the last tick of the end day, 23:59:59.9999999.
        var rangeStart = startDate.Add(timeStart != null ? TimeSpan.Parse(timeStart) : TimeSpan.Zero);
        var rangeEnd = timeEnd != null
            ? endDate.Add(TimeSpan.Parse(timeEnd))
            : endDate.AddDays(1).AddTicks(-1);

        // SqlQueryRaw turns {0} and {1} into DbParameters. The selected column names must match
        // the OpenTablesHeaderRow property names.
        var headers = await _db.Database
            .SqlQueryRaw<OpenTablesHeaderRow>("""
                SELECT AdisyonNo, MasaID, CariIsim, Tutar, KayitTarihi, DuzenlemeTarihi
                FROM RestaurantAdisyonUst
                WHERE KayitTarihi >= {0} AND KayitTarihi <= {1}
                  AND Acik = 1
                  AND (IptalEdildi IS NULL OR IptalEdildi <> 1)
                  AND (FaturaID IS NULL OR FaturaID = 0)
                """, rangeStart, rangeEnd)
            .ToListAsync(cancellationToken);

        // Null and zero table IDs are skipped and duplicates removed, so each table is looked up
        // once.
        var masaIds = headers
            .Select(x => x.MasaID)
            .Where(id => id.HasValue && id.Value != 0)
            .Select(id => id!.Value)
            .Distinct()
            .ToList();
        Dictionary<int, string> masaNames;
        if (masaIds.Count == 0)
            masaNames = new Dictionary<int, string>();
        else
        {
            // Builds one indexed placeholder per ID, so three IDs give "{0},{1},{2}". Each ID is
            // then passed as its own parameter, not pasted into the SQL text.
            var placeholders = string.Join(",", masaIds.Select((_, i) => "{" + i + "}"));
            var masaSql = "SELECT ID, MasaAdi FROM RestaurantMasalar WHERE ID IN (" + placeholders + ")";
            var masaRows = await _db.Database.SqlQueryRaw<MasaRow>(masaSql, masaIds.Cast<object>().ToArray()).ToListAsync(cancellationToken);
            masaNames = masaRows.ToDictionary(x => x.ID, x => x.MasaAdi!);
        }

        // Only non-empty bill numbers are queried. Every fetched item row therefore has a bill
        // number that is also a header key.
        var adisyonNos = headers
            .Select(x => x.AdisyonNo)
            .Where(a => !string.IsNullOrEmpty(a))
            .Distinct()
            .ToList();
        List<KalemRow> kalemRows;
        if (adisyonNos.Count == 0)
            kalemRows = new List<KalemRow>();
        else
        {
            // Uses the same indexed-placeholder scheme as the table lookup above.
            var placeholders2 = string.Join(",", adisyonNos.Select((_, i) => "{" + i + "}"));
            var kalemSql = "SELECT AdisyonNo, StokIsim, Miktar, Silindi, Aciklama FROM RestaurantAdisyonKalem WHERE AdisyonNo IN (" + placeholders2 + ")";
            kalemRows = await _db.Database.SqlQueryRaw<KalemRow>(kalemSql, adisyonNos.Cast<object>().ToArray()).ToListAsync(cancellationToken);
        }

        // A null Silindi is read as not cancelled. Items are grouped per bill number, keeping the
        // order in which the query returned them.
        var kalemByAdisyon = kalemRows
            .Select(x => (x.AdisyonNo, Stok: new TableStockItemDto { StockName = x.StokIsim, Quantity = x.Miktar, IptalEdildi = x.Silindi ?? false, IptalSebebi = x.Aciklama }))
            .GroupBy(x => x.AdisyonNo ?? "")
            .ToDictionary(g => g.Key, g => g.Select(x => x.Stok).ToList());

        // A header with a null bill number looks up "" and gets an empty item list. No item was
        // fetched under that key.
        var data = headers
            .Select(h => new OpenTablesItemDto
            {
                TableName = h.MasaID.HasValue && masaNames.TryGetValue(h.MasaID.Value, out var n) ? n : null,
                CustomerName = h.CariIsim,
                Amount = h.Tutar,
                OpenDate = h.KayitTarihi,
                CloseDate = h.DuzenlemeTarihi,
                PaymentStatus = "",
                Items = kalemByAdisyon.TryGetValue(h.AdisyonNo ?? "", out var list) ? list : new List<TableStockItemDto>()
            })
            .Where(dto => string.IsNullOrWhiteSpace(dto.TableName) || !string.Equals(dto.TableName.Trim().TrimEnd('\r', '\n'), "PAKET", StringComparison.OrdinalIgnoreCase))
            .ToList();

        // The total is taken after the PAKET filter, and a null amount counts as 0.
        var totalAmount = data.Sum(x => x.Amount ?? 0);

        return Response<OpenTablesResponse>.SuccessResult(new OpenTablesResponse
        {
            Data = data,
            TotalCount = data.Count,
            TotalAmount = totalAmount
        });
    }

    /// <summary>
    /// These column-mapping types are filled by SqlQueryRaw by property name, so renaming a
    /// property breaks the mapping.
    /// </summary>
    private class OpenTablesHeaderRow
    {
        public string? AdisyonNo { get; set; }
        public int? MasaID { get; set; }
        public string? CariIsim { get; set; }
        public decimal? Tutar { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public DateTime? DuzenlemeTarihi { get; set; }
    }

    private class MasaRow
    {
        public int ID { get; set; }
        public string? MasaAdi { get; set; }
    }

    private class KalemRow
    {
        public string? AdisyonNo { get; set; }
        public string? StokIsim { get; set; }
        public decimal? Miktar { get; set; }
        public bool? Silindi { get; set; }
        public string? Aciklama { get; set; }
    }

    /// <summary>
    /// Parsed with the invariant culture. Day-first formats are listed before the ISO form.
    /// </summary>
    private static readonly string[] DateFormats = ["dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy"];

    /// <summary>
    /// For example, "8:00" gives "08:00:00", which the caller reads back with TimeSpan.Parse. Any
    /// text TimeSpan.TryParse rejects returns "" as the invalid marker.
    /// </summary>
    private static string? NormalizeTimeString(string? time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        time = time.Trim();
        if (int.TryParse(time, NumberStyles.None, CultureInfo.InvariantCulture, out _)) time += ":00";
        if (TimeSpan.TryParse(time, out var ts))
            return ts.ToString("hh\\:mm\\:ss");
        return string.Empty;
    }
}
