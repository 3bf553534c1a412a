/*
 * Builds the manager screen summary by parsing the request's date and time strings into one
 * inclusive DateTime range. That range then goes to two stored procedures and one inline query,
 * run one after another on the context's database connection. Parse failures return a Fail
 * response before the database is touched. Each result set is read fully and its reader disposed
 * before the next command starts, and the three lists form the response along with the echoed
 * input dates.
 */
using System.Data;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.QuickSalesReport.ManagerScreenSummary;

/// <summary>
/// Handler for manager screen summary: runs p_ToplamTutarlar, p_TahsilatToplamlariDetay, and sales by day SQL.
/// </summary>
public class ManagerScreenSummaryRequestHandler : IRequestHandler<ManagerScreenSummaryRequest, Response<ManagerScreenSummaryResponse>>
{
    private readonly AppDbContext _db;

    /// <summary>
    /// Tried in order by TryParseExact before a looser fallback, so "01/02/2026" matches dd/MM/yyyy
    /// and means 1 February rather than the invariant culture's month-first reading.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy", "d/M/yyyy", "d/M/yy" };

    public ManagerScreenSummaryRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    /// <summary>
    /// SQL for sales totals by day. Filter uses the computed Datetime range.
    /// </summary>
    private const string SalesByDaySql = @"SELECT
    SUM(F.GenelToplam) AS Toplam,
    DATEADD(day, 0, DATEDIFF(day, 0, F.KayitTarihi)) AS FaturaTarihi
FROM Fatura F WITH (NOLOCK)
WHERE (F.Silindi = 0 OR F.Silindi IS NULL)
  AND F.KayitTarihi IS NOT NULL
  AND F.KayitTarihi >= @Baslangic
  AND F.KayitTarihi <= @Bitis
  AND F.FaturaTipi = 'H'
  AND F.FaturaTuru = 'SF'
  AND (F.FaturasiIptal IS NULL OR F.FaturasiIptal <> 1)
GROUP BY DATEADD(day, 0, DATEDIFF(day, 0, F.KayitTarihi))
ORDER BY FaturaTarihi";

    /// <inheritdoc />
    public async Task<Response<ManagerScreenSummaryResponse>> Handle(ManagerScreenSummaryRequest request, CancellationToken cancellationToken)
    {
        var startNorm = NormalizeDateString(request.StartDate);
        var endNorm = NormalizeDateString(request.EndDate);
        // Both dates must parse; if either fails, the handler returns one shared error without
        // saying which date was wrong.
        if (!TryParseDate(startNorm, out var startDate) || !TryParseDate(endNorm, out var endDate))
        {
            return Response<ManagerScreenSummaryResponse>.Fail("Invalid date format. Use dd.MM.yyyy or yyyy-MM-dd.");
        }

        // A blank time means absent and yields null, while a non-blank time that fails to parse
        // also yields null; the two checks below tell these cases apart by looking at the raw
        // string again.
        var startTime = !string.IsNullOrWhiteSpace(request.StartTime) ? NormalizeTime(request.StartTime) : null;
        var endTime = !string.IsNullOrWhiteSpace(request.EndTime) ? NormalizeTime(request.EndTime) : null;
        if (startTime == null && !string.IsNullOrWhiteSpace(request.StartTime))
        {
            return Response<ManagerScreenSummaryResponse>.Fail("Invalid start time format (e.g. 08:00 or 08:00:00).");
        }
        if (endTime == null && !string.IsNullOrWhiteSpace(request.EndTime))
        {
            return Response<ManagerScreenSummaryResponse>.Fail("Invalid end time format (e.g. 18:00 or 18:00:00).");
        }

        // Start = start of day (or start date + start time)
        // End = last timestamp of day that SQL datetime can hold (Date.AddDays(1).AddMilliseconds(-3) when no time)
        DateTime filterStart;
        DateTime filterEnd;
        // Supplying either time switches both ends to the timed form. From 01.01.2026 to
        // 02.01.2026 with only StartTime 08:00, the range is 01.01 08:00:00 to 02.01 23:59:59.
        // With no times, the end is 02.01 23:59:59.997.
        if (startTime.HasValue || endTime.HasValue)
        {
            filterStart = startDate.Date.Add(startTime ?? TimeSpan.Zero);
            filterEnd = endDate.Date.Add(endTime ?? new TimeSpan(23, 59, 59));
        }
        else
        {
            filterStart = startDate.Date;
            filterEnd = endDate.Date.AddDays(1).AddMilliseconds(-3);
        }

        // The connection is opened only when it is not already open, so a connection the context
        // has already opened is reused as is.
        var connection = _db.Database.GetDbConnection();
        if (connection.State != ConnectionState.Open)
        {
            await connection.OpenAsync(cancellationToken);
        }

        var totals = new List<ManagerScreenTotalItemDto>();
        await using (var cmd = connection.CreateCommand())
        {
            cmd.CommandText = "p_ToplamTutarlar";
            cmd.CommandType = CommandType.StoredProcedure;
            // Parametre tipi DATETIME
            cmd.Parameters.Add(new SqlParameter("@Tarih", filterStart));
            cmd.Parameters.Add(new SqlParameter("@Tarih2", filterEnd));

            await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
            // A null Tip becomes an empty string and a null Toplam becomes 0; GetDecimal expects
            // Toplam to come back as a SQL decimal.
            while (await reader.ReadAsync(cancellationToken))
            {
                var tipOrdinal = reader.GetOrdinal("Tip");
                var toplamOrdinal = reader.GetOrdinal("Toplam");
                totals.Add(new ManagerScreenTotalItemDto
                {
                    Type = reader.IsDBNull(tipOrdinal) ? string.Empty : reader.GetString(tipOrdinal),
                    Total = reader.IsDBNull(toplamOrdinal) ? 0m : reader.GetDecimal(toplamOrdinal)
                });
            }
        }

        var collectionDetail = new List<Dictionary<string, object?>>();
        await using (var cmd = connection.CreateCommand())
        {
            cmd.CommandText = "p_TahsilatToplamlariDetay";
            cmd.CommandType = CommandType.StoredProcedure;
            // Parametre tipi DATETIME
            cmd.Parameters.Add(new SqlParameter("@Tarih1", filterStart));
            cmd.Parameters.Add(new SqlParameter("@Tarih2", filterEnd));

            await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
            while (await reader.ReadAsync(cancellationToken))
            {
                // Column names are not known ahead, so each row becomes a case-insensitive
                // dictionary with DBNull mapped to null; if two columns share a name, the later
                // one overwrites the earlier.
                var row = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    var name = reader.GetName(i);
                    var value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    row[name] = value;
                }

                collectionDetail.Add(row);
            }
        }

        var salesDetail = new List<ManagerScreenSalesByDayDto>();
        await using (var cmd = connection.CreateCommand())
        {
            cmd.CommandText = SalesByDaySql;
            cmd.CommandType = CommandType.Text;
            // Both bounds are bound as parameters and compared inclusively, so a row stamped
            // exactly at filterEnd is counted. Rows are grouped per calendar day and come back
            // ordered by that day.
            cmd.Parameters.Add(new SqlParameter("@Baslangic", filterStart));
            cmd.Parameters.Add(new SqlParameter("@Bitis", filterEnd));

            await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
            while (await reader.ReadAsync(cancellationToken))
            {
                var toplamOrdinal = reader.GetOrdinal("Toplam");
                var tarihOrdinal = reader.GetOrdinal("FaturaTarihi");
                salesDetail.Add(new ManagerScreenSalesByDayDto
                {
                    Total = reader.IsDBNull(toplamOrdinal) ? 0m : reader.GetDecimal(toplamOrdinal),
                    InvoiceDate = reader.IsDBNull(tarihOrdinal) ? default : reader.GetDateTime(tarihOrdinal)
                });
            }
        }

        // StartDate and EndDate echo the trimmed input strings, not the parsed values, so
        // "2026-01-01" comes back in that same form.
        var response = new ManagerScreenSummaryResponse
        {
            StartDate = request.StartDate.Trim(),
            EndDate = request.EndDate.Trim(),
            Totals = totals,
            CollectionDetail = collectionDetail,
            SalesDetail = salesDetail
        };

        return Response<ManagerScreenSummaryResponse>.SuccessResult(response);
    }

    private static string NormalizeDateString(string? value)
    {
        if (string.IsNullOrWhiteSpace(value)) return "";
        // The "z" replacement runs before Trim. Two dot-like Unicode characters are then mapped to
        // '.' so that the dotted formats can match them.
        return value.Replace("z", ":").Trim().Replace('\u2024', '.').Replace('\uFF0E', '.');
    }

    private static bool TryParseDate(string value, out DateTime result)
    {
        result = default;
        if (string.IsNullOrWhiteSpace(value)) return false;
        if (DateTime.TryParseExact(value, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result))
            return true;
        // The invariant-culture fallback accepts forms outside the list, such as
        // "2026-01-05T10:00". Any time part it yields is dropped later by .Date.
        return DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);
    }

    private static TimeSpan? NormalizeTime(string? time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        // This is the TimeSpan check the validator makes, but a ':' is also required here so that a
        // bare number is not read as a count of days; a bare hour such as "14" is read as 14:00.
        if (time.Contains(':') && TimeSpan.TryParse(time.Trim(), out var ts)) return ts;
        if (DateTime.TryParseExact(time.Trim(), new[] { "HH", "%H" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var h)) return h.TimeOfDay;
        return null;
    }
}
