/*
 * Answers a DomesticSalesInvoiceTotalRequest with one number, the sum of GenelToplam over matching
 * sales invoices. Handle parses the date strings against fixed formats and normalizes the optional
 * times through NormalizeTimeString. It returns a Fail response at the first bad input. It then
 * filters Fatura by date, deletion, type and cancellation, adds time bounds when a window applies,
 * and sums the result in the database. Unlike the list report, no FaturaTipi condition is applied.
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

namespace ZensaRo.Application.Features.RestaurantReport.DomesticSalesInvoiceTotal
{
    public class DomesticSalesInvoiceTotalRequestHandler
        : IRequestHandler<DomesticSalesInvoiceTotalRequest, Response<DomesticSalesInvoiceTotalResponse>>
    {
        /// <summary>
        /// Tried with the invariant culture, so "10.01.2025" and "2025-01-10" both give 10 January
        /// 2025; any other shape fails the request.
        /// </summary>
        private static readonly string[] DateFormats =
        {
            "dd.MM.yyyy","d.M.yyyy","dd.MM.yy","d.M.yy","yyyy-MM-dd","dd/MM/yyyy"
        };

        private readonly AppDbContext _db;

        public DomesticSalesInvoiceTotalRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<DomesticSalesInvoiceTotalResponse>> Handle(
            DomesticSalesInvoiceTotalRequest request,
            CancellationToken cancellationToken)
        {
            // A null date becomes an empty string, which matches no format, so a missing date ends
            // in the format failure.
            var startDateStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endDateStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            // Sadece tarih (00:00'a set et).
            if (!DateTime.TryParseExact(
                    startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
                !DateTime.TryParseExact(
                    endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
                return Response<DomesticSalesInvoiceTotalResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");

            var startDateOnly = startDate.Date;
            var endDateOnly = endDate.Date;

            // Saat filtresi (opsiyonel): format validation.
            var startTimeStr = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime);
            var endTimeStr = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime);
            // An empty string here means the caller sent text that is not a time; null means no
            // bound was given.
            if (startTimeStr != null && startTimeStr.Length == 0)
                return Response<DomesticSalesInvoiceTotalResponse>.Fail("Invalid start time format (e.g. 08:00 or 08:00:00).");
            if (endTimeStr != null && endTimeStr.Length == 0)
                return Response<DomesticSalesInvoiceTotalResponse>.Fail("Invalid end time format (e.g. 23:59 or 23:59:59).");

            // Equal bounds after normalizing, such as "00:00" and "00:00:00", mean no time filter,
            // and a single bound filters on its own side only.
            var hasTimeFilter = (startTimeStr != null || endTimeStr != null) && startTimeStr != endTimeStr;

            // Days compare inclusively, and a null Silindi or null FaturasiIptal both count as a
            // live invoice.
            var query = _db.Fatura
                .Where(c =>
                    c.FaturaTarihi != null
                    && c.FaturaTarihi.Value.Date >= startDateOnly
                    && c.FaturaTarihi.Value.Date <= endDateOnly
                    && (c.Silindi == 0 || c.Silindi == null)
                    && c.FaturaTuru == "SF"
                    && c.FaturasiIptal != true);

            if (hasTimeFilter)
            {
                // Once a bound applies, invoices without FaturaSaati are excluded, and the bound
                // is checked on every day of the range, not only on the first and last.
                if (startTimeStr != null && TimeSpan.TryParse(startTimeStr, out var startTs))
                {
                    query = query.Where(c =>
                        c.FaturaSaati != null
                        && c.FaturaSaati >= startTs);
                }

                if (endTimeStr != null && TimeSpan.TryParse(endTimeStr, out var endTs))
                {
                    query = query.Where(c =>
                        c.FaturaSaati != null
                        && c.FaturaSaati <= endTs);
                }
            }

            // A null GenelToplam counts as zero.
            var total = await query.SumAsync(c => c.GenelToplam ?? 0m, cancellationToken);

            var response = new DomesticSalesInvoiceTotalResponse
            {
                Total = total
            };

            return Response<DomesticSalesInvoiceTotalResponse>.SuccessResult(response);
        }

        /// <summary>
        /// Null for blank, empty for text that is not a time under the invariant culture, else
        /// hh:mm:ss, so "18:00" becomes "18:00:00".
        /// </summary>
        private static string NormalizeTimeString(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return null;
            time = time.Trim();
            if (int.TryParse(time, NumberStyles.None, CultureInfo.InvariantCulture, out _)) time += ":00";
            if (TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out var ts))
                return ts.ToString(@"hh\:mm\:ss");
            return string.Empty;
        }
    }
}
