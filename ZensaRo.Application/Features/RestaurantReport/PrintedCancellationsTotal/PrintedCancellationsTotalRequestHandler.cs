/*
 * Computes the total amount of cancelled, deleted order lines that had a printed cancellation
 * quantity, within a date-time window. Handle parses the two date strings against a fixed format
 * list and normalizes the optional times through NormalizeTimeString. A time that fails to
 * normalize ends the request with a failure response. Otherwise Handle builds an inclusive window
 * from the dates and times and sums the matching line amounts in one database query that joins
 * lines to their headers.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Restaurant;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.RestaurantReport.PrintedCancellationsTotal
{
    public class PrintedCancellationsTotalRequestHandler : IRequestHandler<PrintedCancellationsTotalRequest, Response<PrintedCancellationsTotalResponse>>
    {
        private AppDbContext _db;

        public PrintedCancellationsTotalRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        /// <summary>
        /// Tried with the invariant culture; a date matching none of these formats fails the whole
        /// request.
        /// </summary>
        private static readonly string[] DateFormats = new[] { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd/MM/yyyy" };

        public async Task<Response<PrintedCancellationsTotalResponse>> Handle(PrintedCancellationsTotalRequest request, CancellationToken cancellationToken)
        {
            // Each lowercase z becomes a colon before trimming; a null date becomes an empty
            // string, which no format matches.
            var startRaw = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endRaw = request.EndDate?.Replace("z", ":")?.Trim() ?? "";
            if (!DateTime.TryParseExact(startRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDateOnly) ||
                !DateTime.TryParseExact(endRaw, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDateOnly))
                return Response<PrintedCancellationsTotalResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");

            var startDate = startDateOnly.Date;
            var endDate = endDateOnly.Date;
            // Null means no time was sent; an empty string means a time was sent but did not
            // parse.
            var startTimeNormalized = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime);
            var endTimeNormalized = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime);

            if (startTimeNormalized != null && startTimeNormalized.Length == 0)
                return Response<PrintedCancellationsTotalResponse>.Fail("Geçersiz başlangıç saati formatı (örn: 08:00 veya 08:00:00).");
            if (endTimeNormalized != null && endTimeNormalized.Length == 0)
                return Response<PrintedCancellationsTotalResponse>.Fail("Geçersiz bitiş saati formatı (örn: 23:59 veya 23:59:59).");

            // Without a start time the window opens at midnight of the start date.
            var filterStart = startDate.Add(startTimeNormalized != null ? TimeSpan.Parse(startTimeNormalized) : TimeSpan.Zero);
            // Without an end time the window closes on the last tick of the end date, so
            // 10.01.2025 gives 10.01.2025 23:59:59.9999999; with 18:30 it ends exactly at
            // 18:30:00.
            var filterEnd = endTimeNormalized == null
                ? endDate.AddDays(1).AddTicks(-1)
                : endDate.Add(TimeSpan.Parse(endTimeNormalized));

            // Lines match their header on both MasaID and AdisyonNo; the time window is checked on
            // the header's KayitTarihi, not on the line, and a null IptalYazdirilanMiktar counts
            // as zero.
            var total = await (
                from rak in _db.RestaurantAdisyonKalem
                join rau in _db.RestaurantAdisyonUst
                on new { rak.MasaID, rak.AdisyonNo } equals new { rau.MasaID, rau.AdisyonNo }
                where rau.IptalEdildi == true
                   && rak.Silindi == true
                   && (rak.IptalYazdirilanMiktar ?? 0) > 0
                   && rak.Aktarildi != true
                   && rau.KayitTarihi >= filterStart
                   && rau.KayitTarihi <= filterEnd
                select rak.Tutar
            ).SumAsync(cancellationToken);

            return Response<PrintedCancellationsTotalResponse>.SuccessResult(new PrintedCancellationsTotalResponse { Total = total });
        }

        /// <summary>
        /// Returns a canonical hh:mm:ss string, for example 8:5 becomes 08:05:00, or an empty
        /// string when TimeSpan.TryParse rejects the trimmed input or the value has a day part.
        /// </summary>
        private static string? NormalizeTimeString(string time)
        {
            if (string.IsNullOrWhiteSpace(time)) return null;
            time = time.Trim();
            if (int.TryParse(time, NumberStyles.None, CultureInfo.InvariantCulture, out _)) time += ":00";
            if (TimeSpan.TryParse(time, out var ts) && ts.Days == 0)
                return ts.ToString(@"hh\:mm\:ss");
            return string.Empty;
        }
    }
}
