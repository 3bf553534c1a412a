/*
 * Turns a dashboard request's date text and optional times into a start and end moment, then runs
 * two stored procedures over that window on the context's connection. Dates are normalized and
 * tried against a fixed list of formats, and times are parsed separately. Any parse failure
 * returns a failed Response before the database is touched. The first procedure's Tip and Toplam
 * columns become typed total items, and every column of the second procedure's rows is copied into
 * a dictionary. The response echoes the trimmed input dates alongside both lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
namespace ZensaRo.Application.Features.Dashboard.Summary
{
    public class DashboardSummaryRequestHandler : IRequestHandler<DashboardSummaryRequest, Response<DashboardSummaryResponse>>
    {
        private readonly AppDbContext _db;

        public DashboardSummaryRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<DashboardSummaryResponse>> Handle(
            DashboardSummaryRequest request,
            CancellationToken cancellationToken)
        {
            var startDateStr = NormalizeDateString(request.StartDate);
            var endDateStr = NormalizeDateString(request.EndDate);

            // Both dates must parse. When the start date fails, the end date is never tried, and
            // the method returns before either value is used.
            if (!TryParseDate(startDateStr, out var startDate) ||
                !TryParseDate(endDateStr, out var endDate))
            {
                return Response<DashboardSummaryResponse>.Fail(
                    new[] { "Invalid date format. Use dd.MM.yyyy or yyyy-MM-dd." });
            }

            TimeSpan? startTime = !string.IsNullOrWhiteSpace(request.StartTime)
                ? NormalizeTime(request.StartTime)
                : null;
            TimeSpan? endTime = !string.IsNullOrWhiteSpace(request.EndTime)
                ? NormalizeTime(request.EndTime)
                : null;

            // NormalizeTime also yields null for blank input, so a null counts as an error only
            // when the raw text was not blank. This keeps missing times optional.
            if (startTime == null && !string.IsNullOrWhiteSpace(request.StartTime))
                return Response<DashboardSummaryResponse>.Fail(
                    new[] { "Invalid start time format (e.g. 08:00 or 08:00:00)." });
            if (endTime == null && !string.IsNullOrWhiteSpace(request.EndTime))
                return Response<DashboardSummaryResponse>.Fail(
                    new[] { "Invalid end time format (e.g. 18:00 or 18:00:00)." });

            DateTime filterStart;
            DateTime filterEnd;
            // Giving either time switches to second-level bounds: a missing start becomes midnight
            // and a missing end becomes 23:59:59. For example, StartTime 08:00 alone over one day
            // D gives D 08:00:00 to D 23:59:59.
            if (startTime.HasValue || endTime.HasValue)
            {
                filterStart = startDate.Date.Add(startTime ?? TimeSpan.Zero);
                filterEnd = endDate.Date.Add(endTime ?? new TimeSpan(23, 59, 59));
            }
            else
            {
                // Without times the window covers whole days and ends at the last moment of the end
                // day that SQL datetime can hold (23:59:59.997), so the parameter is not rounded up
                // to the next midnight.
                filterStart = startDate.Date;
                filterEnd = endDate.Date.AddDays(1).AddMilliseconds(-3);
            }

            // The connection belongs to the EF context. It is opened here if needed and left open,
            // and the two commands below use it one after the other.
            var connection = _db.Database.GetDbConnection();
            if (connection.State != ConnectionState.Open)
                await connection.OpenAsync(cancellationToken);

            var totals = new List<DashboardTotalItemDto>();

            // p_ToplamTutarlar SP: @Tarih, @Tarih2
            await using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "p_ToplamTutarlar";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Tarih", filterStart));
                cmd.Parameters.Add(new SqlParameter("@Tarih2", filterEnd));

                await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
                while (await reader.ReadAsync(cancellationToken))
                {
                    // Looking up a column by name throws if Tip or Toplam is missing from the
                    // result. Null values become an empty type and a zero total.
                    var tipOrd = reader.GetOrdinal("Tip");
                    var totalOrd = reader.GetOrdinal("Toplam");
                    totals.Add(new DashboardTotalItemDto
                    {
                        Type = reader.IsDBNull(tipOrd) ? string.Empty : reader.GetString(tipOrd),
                        Total = reader.IsDBNull(totalOrd) ? 0m : reader.GetDecimal(totalOrd)
                    });
                }
            }

            // p_TahsilatToplamlariDetay SP: @Tarih1, @Tarih2
            var collectionDetail = new List<Dictionary<string, object?>>();
            await using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "p_TahsilatToplamlariDetay";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Tarih1", filterStart));
                cmd.Parameters.Add(new SqlParameter("@Tarih2", filterEnd));

                await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
                while (await reader.ReadAsync(cancellationToken))
                {
                    // Keys ignore case, so two columns whose names repeat or differ only in case
                    // collapse into one entry holding the later value. Database nulls are stored
                    // as null rather than DBNull.
                    var row = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        var name = reader.GetName(i);
                        var value = reader.IsDBNull(i) ? (object?)null : reader.GetValue(i);
                        row[name] = value;
                    }
                    collectionDetail.Add(row);
                }
            }

            // The echoed dates are the caller's trimmed text, not the normalized or parsed values.
            var result = new DashboardSummaryResponse
            {
                StartDate = request.StartDate.Trim(),
                EndDate = request.EndDate.Trim(),
                Totals = totals,
                CollectionDetail = collectionDetail
            };

            return Response<DashboardSummaryResponse>.SuccessResult(result);
        }

        /// <summary>
        /// TryParseExact tries these formats before the general invariant-culture parse, so
        /// 03/04/yyyy is read as day 3 of month 4, not month first.
        /// </summary>
        private static readonly string[] DateFormats = new[]
        {
            "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy",
            "yyyy-MM-dd", "dd/MM/yyyy", "d/M/yyyy", "d/M/yy"
        };

        /// <summary>
        /// Blank input comes back empty, which TryParseDate rejects. Other input is trimmed, and
        /// two look-alike dot characters are mapped to a plain full stop so the dotted formats can
        /// match.
        /// </summary>
        private static string NormalizeDateString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return "";
            // Unicode ve Türkçe karakter dönüşümleri (nokta yerine farklı karakter girilmişse)
            return value.Replace("z", ":").Trim()
                .Replace('\u2024', '.')   // U+2024 one dot leader
                .Replace('\uFF0E', '.');  // U+FF0E fullwidth full stop
        }

        private static bool TryParseDate(string value, out DateTime result)
        {
            result = default;
            if (string.IsNullOrWhiteSpace(value)) return false;
            if (DateTime.TryParseExact(value, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return true;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
        }

        /// <summary>
        /// TimeSpan.TryParse uses the current culture, and both 08:00 and 08:00:00 give eight
        /// hours. It runs only on text with a colon, so a bare hour such as 8 is read as 08:00, not
        /// as eight days. Text that cannot be parsed yields null, which Handle reports as an error.
        /// </summary>
        private static TimeSpan? NormalizeTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return null;
            if (time.Contains(':') && TimeSpan.TryParse(time.Trim(), out var ts))
                return ts;
            if (DateTime.TryParseExact(time.Trim(), new[] { "HH", "%H" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var h))
                return h.TimeOfDay;
            return null;
        }
    }
}
