/*
 * Builds the cancellations report. It parses the request's date and optional time strings into an
 * inclusive range, then reads matching rows from tbl_HIZLISATISIPTAL through plain ADO.NET on the
 * Entity Framework connection. Each row becomes a CancellationsItemDto, and the Tutar amounts are
 * summed into Total. If the table does not exist, the result is a successful empty report with a
 * total of 0. The handler opens and closes the connection itself.
 */
using System.Data.Common;
using System.Globalization;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.QuickSalesReport.Cancellations;

/// <summary>
/// Handler for Cancellations report: reads tbl_HIZLISATISIPTAL filtered by Tarih.
/// </summary>
public class CancellationsRequestHandler : IRequestHandler<CancellationsRequest, Response<CancellationsResponse>>
{
    /// <summary>
    /// Formats are tried with the invariant culture. For example, "1.2.26" matches d.M.yy and gives
    /// 1 February 2026.
    /// </summary>
    private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };
    /// <summary>
    /// TryParseTime uses these formats only when TimeSpan.TryParse has failed or was skipped
    /// because the text has no colon.
    /// </summary>
    private static readonly string[] TimeFormats = { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

    private AppDbContext _db;

    public CancellationsRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<CancellationsResponse>> Handle(CancellationsRequest request, CancellationToken cancellationToken)
    {
        // Every lowercase "z" becomes ":" and the text is trimmed. A null date becomes an empty
        // string, which then fails parsing.
        string startDateStr = (request.StartDate?.Replace("z", ":")?.Trim() ?? string.Empty).Trim();
        string endDateStr = (request.EndDate?.Replace("z", ":")?.Trim() ?? string.Empty).Trim();

        // Both dates must parse, or the result is a failure response. A start date after the end
        // date is not rejected here; BETWEEN then matches no rows.
        if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime startDateOnly) ||
            !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime endDateOnly))
        {
            return Response<CancellationsResponse>.Fail(new[] { "Invalid date format. Use dd.MM.yyyy (e.g. 01.01.2026)." });
        }

        startDateOnly = startDateOnly.Date;
        endDateOnly = endDateOnly.Date;

        // A start time that is missing or fails to parse leaves the start at midnight.
        if (!string.IsNullOrWhiteSpace(request.StartTime) && TryParseTime(request.StartTime.Trim(), out TimeSpan startTs))
            startDateOnly = startDateOnly.Add(startTs);

        // Without a usable end time the end becomes 23:59:59. For example, 01.01.2026 with no
        // times gives the range 01.01.2026 00:00:00 to 01.01.2026 23:59:59.
        if (!string.IsNullOrWhiteSpace(request.EndTime) && TryParseTime(request.EndTime.Trim(), out TimeSpan endTs))
            endDateOnly = endDateOnly.Add(endTs);
        else
            endDateOnly = endDateOnly.Add(new TimeSpan(23, 59, 59));

        // The catch stores its result here, so the handler returns only after the finally block
        // has closed the connection.
        Response<CancellationsResponse>? errorResponse = null;
        List<CancellationsItemDto> dbResult = new List<CancellationsItemDto>();
        DbConnection conn = _db.Database.GetDbConnection();
        await conn.OpenAsync(cancellationToken);
        try
        {
            DbCommand command = conn.CreateCommand();
            try
            {
                // The range bounds go in as parameters, and BETWEEN includes both ends.
                command.CommandText = "SELECT StokId, StokIsim, Miktar, Fiyat, Tutar, Kullanici, Tarih FROM tbl_HIZLISATISIPTAL WHERE Tarih BETWEEN @Start AND @End";
                command.Parameters.Add(new SqlParameter("@Start", startDateOnly));
                command.Parameters.Add(new SqlParameter("@End", endDateOnly));

                DbDataReader rdr = await command.ExecuteReaderAsync(cancellationToken);
                try
                {
                    while (await rdr.ReadAsync(cancellationToken))
                    {
                        // Each column is looked up by name, and a NULL value maps to null. StokId,
                        // StokIsim and Kullanici are read with GetString, so those columns must
                        // hold text.
                        dbResult.Add(new CancellationsItemDto
                        {
                            StockId = rdr.IsDBNull(rdr.GetOrdinal("StokId")) ? null : rdr.GetString(rdr.GetOrdinal("StokId")),
                            StockName = rdr.IsDBNull(rdr.GetOrdinal("StokIsim")) ? null : rdr.GetString(rdr.GetOrdinal("StokIsim")),
                            Quantity = rdr.IsDBNull(rdr.GetOrdinal("Miktar")) ? null : rdr.GetDecimal(rdr.GetOrdinal("Miktar")),
                            Price = rdr.IsDBNull(rdr.GetOrdinal("Fiyat")) ? null : rdr.GetDecimal(rdr.GetOrdinal("Fiyat")),
                            Amount = rdr.IsDBNull(rdr.GetOrdinal("Tutar")) ? null : rdr.GetDecimal(rdr.GetOrdinal("Tutar")),
                            User = rdr.IsDBNull(rdr.GetOrdinal("Kullanici")) ? null : rdr.GetString(rdr.GetOrdinal("Kullanici")),
                            Date = rdr.IsDBNull(rdr.GetOrdinal("Tarih")) ? null : rdr.GetDateTime(rdr.GetOrdinal("Tarih"))
                        });
                    }
                }
                finally
                {
                    if (rdr != null) await rdr.DisposeAsync();
                }
            }
            finally
            {
                if (command != null) await command.DisposeAsync();
            }
        }
        catch (Microsoft.Data.SqlClient.SqlException ex) when (ex.Number == 208 || (ex.Message != null && ex.Message.Contains("Invalid object name")))
        {
            // A missing table (SQL error 208, or the message "Invalid object name") yields a
            // successful empty report. Any other SqlException propagates to the caller.
            errorResponse = Response<CancellationsResponse>.SuccessResult(new CancellationsResponse
            {
                Total = 0,
                Items = new List<CancellationsItemDto>()
            });
        }
        finally
        {
            await conn.CloseAsync();
        }

        if (errorResponse != null)
            return errorResponse;

        // A null Amount counts as 0. For example, amounts 10.50, null and 4.50 give 15.00, and no
        // rows give 0.
        decimal total = dbResult.Sum(x => x.Amount ?? 0m);
        return Response<CancellationsResponse>.SuccessResult(new CancellationsResponse
        {
            Total = total,
            Items = dbResult
        });
    }

    /// <summary>
    /// Tries TimeSpan.TryParse with the invariant culture first when the text contains a colon. Otherwise, or if that fails, it tries
    /// TimeFormats and takes the time of day.
    /// </summary>
    private static bool TryParseTime(string time, out TimeSpan ts)
    {
        if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
            return true;
        if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
        {
            ts = dt.TimeOfDay;
            return true;
        }
        ts = default;
        return false;
    }
}
