/*
 * Builds a manager's summary for one time range on the EF context's own database connection. The
 * handler parses the dates and optional times into one inclusive range. It then runs three
 * commands one after another on that connection: the totals procedure, the collection-detail
 * procedure and a daily sales query. All three get the same range as parameters. Each result is
 * read row by row into its own list, and the three lists are returned together with the request's
 * original date strings.
 */
using System.Data;
using System.Globalization;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.ManagerScreenSummary;

/// <summary>
/// Toplamlar: EF üzerinden SqlParameter ile stored procedure. Tahsilat Detay: EF üzerinden stored procedure (SqlParameter). Satışlar Detay: EF bağlantısıyla Fatura sorgusu.
/// </summary>
public class ManagerScreenSummaryRequestHandler(AppDbContext db) : IRequestHandler<ManagerScreenSummaryRequest, Response<ManagerScreenSummaryResponse>>
{
    /// <summary>
    /// Sums GenelToplam per calendar day. DATEADD(day, 0, DATEDIFF(day, 0, x)) cuts KayitTarihi
    /// down to midnight, so the grouping, the output and the ORDER BY all use the day alone. Only
    /// rows of type 'R' and kind 'SF' count, and deleted or cancelled rows are excluded.
    /// </summary>
    private const string SalesByDaySql = """
        SELECT
            SUM(F.GenelToplam) AS Toplam,
            DATEADD(day, 0, DATEDIFF(day, 0, F.KayitTarihi)) AS FaturaTarihi
        FROM Fatura F WITH (NOLOCK)
        WHERE (F.Silindi = 0 OR F.Silindi IS NULL)
          AND F.KayitTarihi IS NOT NULL
          AND F.KayitTarihi >= @Baslangic
          AND F.KayitTarihi <= @Bitis
          AND F.FaturaTipi = 'R'
          AND F.FaturaTuru = 'SF'
          AND (F.FaturasiIptal IS NULL OR F.FaturasiIptal <> 1)
        GROUP BY DATEADD(day, 0, DATEDIFF(day, 0, F.KayitTarihi))
        ORDER BY FaturaTarihi
        """;

    public async Task<Response<ManagerScreenSummaryResponse>> Handle(ManagerScreenSummaryRequest request, CancellationToken cancellationToken)
    {
        var startStr = NormalizeDateString(request.StartDate);
        var endStr = NormalizeDateString(request.EndDate);
        // Unlike the open-tables handler, a date that fits none of the exact formats gets a second
        // try with a general invariant-culture parse.
        if (!TryParseDate(startStr, out var start) || !TryParseDate(endStr, out var end))
            return Response<ManagerScreenSummaryResponse>.Fail(["Invalid date format. Use dd.MM.yyyy or yyyy-MM-dd."]);

        TimeSpan? startTime = !string.IsNullOrWhiteSpace(request.StartTime) ? NormalizeTime(request.StartTime!) : null;
        TimeSpan? endTime = !string.IsNullOrWhiteSpace(request.EndTime) ? NormalizeTime(request.EndTime!) : null;
        // A time that was given but came back null from NormalizeTime did not parse. Without this
        // check it would be treated as missing.
        if (startTime == null && !string.IsNullOrWhiteSpace(request.StartTime))
            return Response<ManagerScreenSummaryResponse>.Fail(["Invalid start time format (e.g. 08:00 or 08:00:00)."]);
        if (endTime == null && !string.IsNullOrWhiteSpace(request.EndTime))
            return Response<ManagerScreenSummaryResponse>.Fail(["Invalid end time format (e.g. 18:00 or 18:00:00)."]);

        DateTime filterStart, filterEnd;
        // Once any time is given, a missing start becomes midnight and a missing end becomes
        // 23:59:59. For example, a start time of 08:00 alone with 10.01 to 12.01 gives 10.01 08:00
        // to 12.01 23:59:59.
        if (startTime.HasValue || endTime.HasValue)
        {
            filterStart = start.Date.Add(startTime ?? TimeSpan.Zero);
            filterEnd = end.Date.Add(endTime ?? new TimeSpan(23, 59, 59));
        }
        else
        {
            // With no times, the range runs from midnight of the start day to the last moment of the
            // end day that a SQL datetime can hold (23:59:59.997), so it is not rounded up to the
            // next midnight.
            filterStart = start.Date;
            filterEnd = end.Date.AddDays(1).AddMilliseconds(-3);
        }

        // EF üzerinden connection; command ile SqlParameter eklenir, reader okunur (SQL dolaylı parametrik sorgular)
        var connection = db.Database.GetDbConnection();
        // The connection is opened only if EF has not opened it already. This handler does not
        // close it.
        if (connection.State != ConnectionState.Open)
            await connection.OpenAsync(cancellationToken);

        var totals = new List<ManagerScreenTotalItemDto>();
        // Each command and reader are disposed at the end of their block before the next command
        // starts, so only one reader is open on the connection at a time.
        await using (var cmd = connection.CreateCommand())
        {
            cmd.CommandText = "p_ToplamTutarlar";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Tarih", filterStart));
            cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Tarih2", filterEnd));
            await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
            while (await reader.ReadAsync(cancellationToken))
            {
                // The columns are looked up by name, so a result without Tip or Toplam throws
                // here. Null values become "" and 0.
                var tipOrd = reader.GetOrdinal("Tip");
                var toplamOrd = reader.GetOrdinal("Toplam");
                totals.Add(new ManagerScreenTotalItemDto
                {
                    Type = reader.IsDBNull(tipOrd) ? string.Empty : reader.GetString(tipOrd),
                    Total = reader.IsDBNull(toplamOrd) ? 0m : reader.GetDecimal(toplamOrd)
                });
            }
        }

        // Rows are kept as column-name-to-value maps, so whatever columns the procedure returns
        // are passed through as they are.
        var collectionDetail = new List<Dictionary<string, object?>>();
        await using (var cmd = connection.CreateCommand())
        {
            cmd.CommandText = "p_TahsilatToplamlariDetay";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Tarih1", filterStart));
            cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Tarih2", filterEnd));
            await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
            while (await reader.ReadAsync(cancellationToken))
            {
                // Keys ignore case. If two columns have the same name, the later value overwrites
                // the earlier one.
                var row = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    var name = reader.GetName(i);
                    // DBNull becomes a C# null, so an empty cell comes out as null rather than as
                    // a DBNull object.
                    object? value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    row[name] = value;
                }
                collectionDetail.Add(row);
            }
        }

        var salesDetail = new List<ManagerScreenSalesByDayDto>();
        await using (var cmd = connection.CreateCommand())
        {
            // Plain text command with named @ parameters that match the names used in
            // SalesByDaySql.
            cmd.CommandText = SalesByDaySql;
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Baslangic", filterStart));
            cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter("@Bitis", filterEnd));
            await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
            while (await reader.ReadAsync(cancellationToken))
            {
                var toplamOrd = reader.GetOrdinal("Toplam");
                var tarihOrd = reader.GetOrdinal("FaturaTarihi");
                salesDetail.Add(new ManagerScreenSalesByDayDto
                {
                    Total = reader.IsDBNull(toplamOrd) ? 0m : reader.GetDecimal(toplamOrd),
                    InvoiceDate = reader.IsDBNull(tarihOrd) ? default : reader.GetDateTime(tarihOrd)
                });
            }
        }

        // The dates are returned as the trimmed input strings, not in the normalized or parsed
        // form.
        return Response<ManagerScreenSummaryResponse>.SuccessResult(new ManagerScreenSummaryResponse
        {
            StartDate = request.StartDate.Trim(),
            EndDate = request.EndDate.Trim(),
            Totals = totals,
            CollectionDetail = collectionDetail,
            SalesDetail = salesDetail
        });
    }

    private static readonly string[] DateFormats = ["dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy", "d/M/yyyy", "d/M/yy"];

    /// <summary>
    /// Apart from mapping 'z' to ':', two other dot-like characters are replaced with '.', so those
    /// dates still match the dotted formats.
    /// </summary>
    private static string NormalizeDateString(string? value)
    {
        if (string.IsNullOrWhiteSpace(value)) return "";
        return value.Replace("z", ":").Trim().Replace('․', '.').Replace('．', '.');
    }

    /// <summary>
    /// Blank input fails at once. Otherwise the exact formats are tried first, then a general
    /// parse, so for example "2025-01-10T00:00" is accepted by the second try.
    /// </summary>
    private static bool TryParseDate(string value, out DateTime result)
    {
        result = default;
        if (string.IsNullOrWhiteSpace(value)) return false;
        return DateTime.TryParseExact(value, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result)
            || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
    }

    /// <summary>
    /// Returns null both for blank input and for text that does not parse. The caller tells these
    /// apart by checking the raw string.
    /// </summary>
    private static TimeSpan? NormalizeTime(string time)
    {
        if (string.IsNullOrWhiteSpace(time)) return null;
        if (int.TryParse(time.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out _)) time = time.Trim() + ":00";
        return TimeSpan.TryParse(time.Trim(), out var ts) ? ts : null;
    }
}
