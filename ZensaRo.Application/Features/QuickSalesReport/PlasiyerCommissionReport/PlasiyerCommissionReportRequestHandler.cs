/*
 * Builds the salesperson commission report. It parses the request's date strings and optional time
 * strings into a start and an end timestamp, formats both as text, and runs the stored procedure
 * p_PlasiyerPrimRaporu on the EF Core context's connection. Each result row becomes a
 * case-insensitive dictionary from column name to value, with database nulls turned into null, so
 * the response mirrors whatever columns the procedure returns. A date that fails to parse returns
 * a Fail response before any database work.
 */
using System.Data;
using System.Globalization;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.QuickSalesReport.PlasiyerCommissionReport;

public class PlasiyerCommissionReportRequestHandler : IRequestHandler<PlasiyerCommissionReportRequest, Response<PlasiyerCommissionReportResponse>>
{
    /// <summary>
    /// TryParseExact tries these in order, and both day-first and ISO forms are accepted, so
    /// "1.2.2026" and "2026-02-01" give the same date.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
    private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

    private readonly AppDbContext _db;

    public PlasiyerCommissionReportRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<PlasiyerCommissionReportResponse>> Handle(PlasiyerCommissionReportRequest request, CancellationToken cancellationToken)
    {
        // A null date becomes an empty string, which then fails parsing and leads to the Fail
        // response.
        var startDateStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        var endDateStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? "").Trim();
        if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
            !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
        {
            return Response<PlasiyerCommissionReportResponse>.Fail(new[] { "Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026)." });
        }

        startDate = startDate.Date;
        endDate = endDate.Date;
        // A start time that fails to parse is ignored, leaving midnight; e.g. "08:30" on
        // 01.01.2026 gives 2026-01-01 08:30:00.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out var startTime))
            startDate = startDate.Add(startTime);
        // Without a usable end time the end is set to 23:59:59, so the range 01.01.2026 to
        // 01.01.2026 covers the whole day.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out var endTime))
            endDate = endDate.Add(endTime);
        else
            endDate = endDate.Add(new TimeSpan(23, 59, 59));

        // Tarih formatı: yyyyMMdd HH:mm:ss.000
        var baslangicStr = startDate.ToString("yyyyMMdd") + " " + startDate.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + ".000";
        // e.g. 2026-01-01 08:30 becomes "20260101 08:30:00.000"; the fixed ".000" drops any
        // fraction of a second.
        var bitisStr = endDate.ToString("yyyyMMdd") + " " + endDate.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + ".000";

        // A null or negative ID becomes -1 before it is passed to the procedure.
        var plasiyerId = request.PlasiyerID ?? -1;
        if (plasiyerId < 0)
            plasiyerId = -1;

        // The DbContext owns this connection; it is opened here if it is not already open, and
        // this method does not close it.
        var connection = _db.Database.GetDbConnection();
        if (connection.State != ConnectionState.Open)
            await connection.OpenAsync(cancellationToken);

        var rows = new List<Dictionary<string, object?>>();

        await using var cmd = connection.CreateCommand();
        cmd.CommandText = "p_PlasiyerPrimRaporu";
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add(new SqlParameter("@Baslangic", baslangicStr));
        cmd.Parameters.Add(new SqlParameter("@Bitis", bitisStr));
        cmd.Parameters.Add(new SqlParameter("@PlasiyerID", plasiyerId));

        // The cast requires the provider to return a SqlDataReader.
        await using var reader = (SqlDataReader)await cmd.ExecuteReaderAsync(cancellationToken);
        while (await reader.ReadAsync(cancellationToken))
        {
            // OrdinalIgnoreCase keys match column names regardless of case; if two columns share a
            // name, the later value overwrites the earlier one.
            var row = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var name = reader.GetName(i);
                object? value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                row[name] = value;
            }
            rows.Add(row);
        }

        var response = new PlasiyerCommissionReportResponse
        {
            Data = rows
        };
        return Response<PlasiyerCommissionReportResponse>.SuccessResult(response);
    }

    /// <summary>TimeSpan veya saat:dakika string'ini parse eder.</summary>
    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        // Invariant TimeSpan parsing runs first for text with a colon and accepts "8:30" and
        // "8:30:15"; the DateTime formats are a second attempt for hour and minute strings and
        // for a bare hour such as "8".
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
            return true;
        if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
        {
            ts = dt.TimeOfDay;
            return true;
        }
        ts = default;
        return false;
    }
}
