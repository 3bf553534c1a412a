/*
 * Totals invoice amounts per restaurant table category over a date and time window. The request's
 * strings are parsed and validated the same way as in the waiter report. The window is always
 * built as start date plus start time through end date plus end time. One raw SQL query then does
 * the filtering, joining and grouping on the server. Parse failures return a failed Response;
 * otherwise the rows come back ordered by category label.
 */
using System.Globalization;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByTableType
{
    public class SalesByTableTypeRequestHandler : IRequestHandler<SalesByTableTypeRequest, Response<SalesByTableTypeResponse>>
    {
        private readonly AppDbContext _db;

        public SalesByTableTypeRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<SalesByTableTypeResponse>> Handle(SalesByTableTypeRequest request, CancellationToken cancellationToken)
        {
            var startDateStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endDateStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            if (!DateTime.TryParseExact(
                    startDateStr,
                    DateFormats,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out DateTime startDate)
                ||
                !DateTime.TryParseExact(
                    endDateStr,
                    DateFormats,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out DateTime endDate))
            {
                return Response<SalesByTableTypeResponse>.Fail(
                    new[] { "Geçersiz tarih formatı. Örnek: 10.01.2025 veya 2025-01-10" }
                );
            }

            // Normalize to date-only start/end
            var filterStart = startDate.Date;
            var filterEnd = endDate.Date;

            // Optional time parsing (accept formats: HH:mm or HH:mm:ss)
            var timeStart = NormalizeTime(request.StartTime);
            var timeEnd   = NormalizeTime(request.EndTime);

            if (timeStart == null && !string.IsNullOrWhiteSpace(request.StartTime))
            {
                return Response<SalesByTableTypeResponse>.Fail(
                    new[] { "Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00)." }
                );
            }

            if (timeEnd == null && !string.IsNullOrWhiteSpace(request.EndTime))
            {
                return Response<SalesByTableTypeResponse>.Fail(
                    new[] { "Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59)." }
                );
            }

            // Unlike the waiter report, times are always applied here. Without them, 10.01.2025 to
            // 12.01.2025 gives 2025-01-10 00:00:00 through 2025-01-12 23:59:59.
            filterStart = filterStart.Add(timeStart ?? TimeSpan.Zero);
            filterEnd = filterEnd.Add(timeEnd ?? new TimeSpan(23, 59, 59));

            // {0} and {1} are passed as query parameters, not spliced into the text. The CTE
            // rebuilds each invoice's timestamp from the date part of FaturaTarihi (style 120) and
            // the hh:mi:ss part of FaturaSaati (style 114), using midnight when FaturaSaati is
            // null, and keeps it if it is BETWEEN the inclusive bounds. Tip codes S, P and Y get
            // their own labels and anything else becomes TABLE. Grouping is on the label, so all
            // other codes share one TABLE row. The aliases TableType and Total must
            // match the DTO's property names.
            var aggregated = await _db.Database
                .SqlQueryRaw<SalesByTableTypeItemDto>(
                    """
                    WITH FaturaIds AS (
                        SELECT FaturaID FROM Fatura WITH (NOLOCK)
                        WHERE (Silindi = 0 OR Silindi IS NULL) AND FaturaTipi = 'R' AND FaturaTuru = 'SF'
                        AND CONVERT(DATETIME, CONVERT(VARCHAR(10), FaturaTarihi, 120) + ' ' + LEFT(ISNULL(CONVERT(VARCHAR(12), FaturaSaati, 114), '00:00:00'), 8)) BETWEEN {0} AND {1}
                    )
                    SELECT
                        CASE ISNULL(x.Tip, '')
                            WHEN 'S' THEN 'VIRTUAL TABLE'
                            WHEN 'P' THEN 'PACKAGE SALE'
                            WHEN 'Y' THEN 'FOOD BASKET'
                            ELSE 'TABLE'
                        END AS TableType,
                        SUM(ISNULL(f.GenelToplam, 0)) AS Total
                    FROM Fatura f WITH (NOLOCK)
                    INNER JOIN RestaurantAdisyonUst z WITH (NOLOCK) ON f.FaturaID = z.FaturaID AND (z.IptalEdildi IS NULL OR z.IptalEdildi <> 1)
                    INNER JOIN RestaurantMasalar x WITH (NOLOCK) ON z.MasaID = x.ID
                    INNER JOIN FaturaIds fi ON f.FaturaID = fi.FaturaID
                    WHERE (f.Silindi = 0 OR f.Silindi IS NULL) AND f.FaturaTipi = 'R' AND f.FaturaTuru = 'SF'
                    GROUP BY
                        CASE ISNULL(x.Tip, '')
                            WHEN 'S' THEN 'VIRTUAL TABLE'
                            WHEN 'P' THEN 'PACKAGE SALE'
                            WHEN 'Y' THEN 'FOOD BASKET'
                            ELSE 'TABLE'
                        END
                    ORDER BY TableType
                    """,
                    filterStart,
                    filterEnd)
                .ToListAsync(cancellationToken);

            return Response<SalesByTableTypeResponse>.SuccessResult(new SalesByTableTypeResponse
            {
                Data = aggregated
            });
        }

        /// <summary>
        /// Returns null for both blank and unparsable input; the caller tells the two apart by
        /// checking the raw string.
        /// </summary>
        private static TimeSpan? NormalizeTime(string? time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return null;

            // Accept either HH:mm or HH:mm:ss
            var trimmed = time.Trim();
            if (int.TryParse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture, out _)) trimmed += ":00";
            if (!TimeSpan.TryParse(trimmed, out var ts))
                return null;

            return ts;
        }

        /// <summary>
        /// Same accepted formats as the waiter report; a string passes if it exactly matches any
        /// one of them.
        /// </summary>
        private static readonly string[] DateFormats = new[]
        {
            "dd.MM.yyyy",
            "d.M.yyyy",
            "dd.MM.yy",
            "d.M.yy",
            "yyyy-MM-dd",
            "dd/MM/yyyy"
        };
    }
}
