/*
 * Builds the cancelled-bills report: it parses the request's date and optional time strings into
 * an inclusive window, runs one raw SQL query through the AppDbContext and wraps the rows with
 * their count and summed amount. Bad input comes back as a failed Response rather than an
 * exception, and NormalizeTimeString's null-versus-empty result drives the time checks.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.RestaurantReport.CancelledTables
{
    /// <summary>
    /// Belirtilen tarih aralığındaki iptal edilmiş paket olmayan masaları getirir.
    /// RestaurantAdisyonUst (IptalEdildi = 1) tablosundan kayıtları alır.
    /// </summary>
    public class CancelledTablesRequestHandler : IRequestHandler<CancelledTablesRequest, Response<CancelledTablesResponse>>
    {
        /// <summary>
        /// Tried with the invariant culture, so dotted or slashed day-first dates and ISO dates are
        /// all accepted; none of the formats carries a time of day.
        /// </summary>
        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

        private readonly AppDbContext _db;

        public CancelledTablesRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<CancelledTablesResponse>> Handle(CancelledTablesRequest request, CancellationToken cancellationToken)
        {
            // StartDate ve EndDate'i parse et - "z" karakterini ":" ile değiştir ve trim yap
            var startDateStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            // A null date becomes an empty string, which matches no format and so fails below
            // instead of throwing.
            var endDateStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            // StartDate ve EndDate'i parse et
            if (!DateTime.TryParseExact(startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedStartDate) ||
                !DateTime.TryParseExact(endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedEndDate))
            {
                return Response<CancelledTablesResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            var effectiveStart = parsedStartDate.Date;
            var effectiveEnd = parsedEndDate.Date;
            var startTime = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime);
            var endTime = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime);

            // Null from NormalizeTimeString means no time was given, while an empty string means
            // the time did not parse; only the latter is an error.
            if (startTime != null && startTime.Length == 0)
                return Response<CancelledTablesResponse>.Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");
            if (endTime != null && endTime.Length == 0)
                return Response<CancelledTablesResponse>.Fail("Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59).");

            // Start defaults to midnight; for example StartDate 10.01.2025 with StartTime 8:30
            // normalizes to 08:30:00 and gives 10.01.2025 08:30:00.
            var filterStart = effectiveStart.Add(startTime != null ? TimeSpan.Parse(startTime) : TimeSpan.Zero);
            // Without an end time the bound is the last tick of the end day, 10.01.2025
            // 23:59:59.9999999, because the query compares both ends inclusively.
            var filterEnd = endTime != null ? effectiveEnd.Add(TimeSpan.Parse(endTime)) : effectiveEnd.AddDays(1).AddTicks(-1);

            // Amount: adisyon kalem toplamı (NULLIF ile 0 ise c.Tutar), DECIMAL'e cast edilir
            const string sql = """
                SELECT m.MasaAdi AS TableName,
                       c.CariIsim AS CustomerName,
                       CAST(COALESCE(NULLIF((SELECT SUM(RK.Miktar * RK.Fiyat)
                                             FROM RestaurantAdisyonKalem RK WITH (NOLOCK)
                                             WHERE RK.AdisyonNo = c.AdisyonNo), 0), c.Tutar, 0) AS DECIMAL(18,2)) AS Amount,
                       c.KayitTarihi AS OpenDate, c.DuzenlemeTarihi AS CloseDate, c.Aciklama AS Description
                FROM RestaurantAdisyonUst c
                LEFT JOIN RestaurantMasalar m ON c.MasaID = m.ID
                WHERE c.KayitTarihi >= {0} AND c.KayitTarihi <= {1} AND c.IptalEdildi = 1 AND (c.FaturaID IS NULL OR c.FaturaID = 0)
                  AND (m.MasaAdi IS NULL OR LTRIM(RTRIM(REPLACE(REPLACE(m.MasaAdi, NCHAR(13), N''), NCHAR(10), N''))) <> N'PAKET')
                """;

            // The two bounds fill {0} and {1} as query parameters. Amount is the sum of the bill's
            // line items, falling back to Tutar when that sum is null or zero, then to 0. Invoiced
            // bills are excluded, as are tables named PAKET after trimming spaces and line breaks.
            // Bills without a table survive the left join.
            var data = await _db.Database
                .SqlQueryRaw<CancelledTablesItemDto>(sql, filterStart, filterEnd)
                .ToListAsync(cancellationToken);

            // Null amounts count as zero, and an empty result yields a count and total of zero.
            var totalAmount = data.Sum(x => x.Amount ?? 0);

            var result = new CancelledTablesResponse
            {
                Data = data,
                TotalCount = data.Count,
                TotalAmount = totalAmount
            };

            return Response<CancelledTablesResponse>.SuccessResult(result);
        }

        private static string NormalizeTimeString(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return null;

            time = time.Trim();
            if (int.TryParse(time, NumberStyles.None, CultureInfo.InvariantCulture, out _)) time += ":00";

            // HH:mm formatını HH:mm:ss formatına çevir
            if (TimeSpan.TryParse(time, out var parsed))
                return parsed.ToString(@"hh\:mm\:ss");

            return string.Empty; // Geçersiz format
        }
    }
}
