/*
 * Answers a DomesticSalesTotalListRequest with the matching sales invoices and the sum of their
 * GenelToplam. Handle parses the two date strings against a fixed list of formats and normalizes
 * the optional times through NormalizeTimeString. It returns a Fail response at the first bad
 * input. It then builds one filtered query over Fatura and runs it twice, once for the sum and
 * once for the rows, so both follow the same filters. Dates bound whole days inclusively, and
 * times, when given, bound FaturaSaati on every day of the range.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.RestaurantReport.DomesticSalesTotalList
{
    public class DomesticSalesTotalListRequestHandler
        : IRequestHandler<DomesticSalesTotalListRequest, Response<DomesticSalesTotalListResponse>>
    {
        /// <summary>
        /// Accepted shapes for StartDate and EndDate, tried with the invariant culture, so
        /// "10.01.2025", "2025-01-10" and "10/01/2025" all give 10 January 2025; any other shape
        /// fails the request.
        /// </summary>
        private static readonly string[] DateFormats =
        {
            "dd.MM.yyyy","d.M.yyyy","dd.MM.yy","d.M.yy","yyyy-MM-dd","dd/MM/yyyy"
        };

        private readonly AppDbContext _db;

        public DomesticSalesTotalListRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<DomesticSalesTotalListResponse>> Handle(
            DomesticSalesTotalListRequest request,
            CancellationToken cancellationToken)
        {
            // A null date becomes an empty string, which matches no format, so a missing date ends
            // in the format failure below rather than an exception.
            var startDateStr = request.StartDate?.Replace("z", ":")?.Trim() ?? "";
            var endDateStr = request.EndDate?.Replace("z", ":")?.Trim() ?? "";

            // Sadece tarih (00:00'a set et).
            if (!DateTime.TryParseExact(
                    startDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) ||
                !DateTime.TryParseExact(
                    endDateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate))
                return Response<DomesticSalesTotalListResponse>.Fail("Invalid date format. Example: 10.01.2025 or 2025-01-10");

            var startDateOnly = startDate.Date;
            var endDateOnly = endDate.Date;

            // Saat filtresi (opsiyonel): format validation.
            var startTimeStr = string.IsNullOrWhiteSpace(request.StartTime) ? null : NormalizeTimeString(request.StartTime);
            var endTimeStr = string.IsNullOrWhiteSpace(request.EndTime) ? null : NormalizeTimeString(request.EndTime);
            // NormalizeTimeString gives an empty string only for text that is not a time, which is
            // how a bad value is told apart from an absent one (null).
            if (startTimeStr != null && startTimeStr.Length == 0)
                return Response<DomesticSalesTotalListResponse>.Fail("Invalid start time format (e.g. 08:00 or 08:00:00).");
            if (endTimeStr != null && endTimeStr.Length == 0)
                return Response<DomesticSalesTotalListResponse>.Fail("Invalid end time format (e.g. 23:59 or 23:59:59).");

            // A window applies only when at least one bound is given and the normalized bounds
            // differ; "08:00" and "08:00:00" both become "08:00:00", so equal bounds mean no time
            // filter at all.
            var hasTimeFilter = (startTimeStr != null || endTimeStr != null) && startTimeStr != endTimeStr;

            // Days compare inclusively at both ends, a null Silindi or null FaturasiIptal counts
            // as a live invoice, and only FaturaTuru "SF" with FaturaTipi "F" is listed.
            var query = _db.Fatura
                .Where(c =>
                    c.FaturaTarihi != null
                    && c.FaturaTarihi.Value.Date >= startDateOnly
                    && c.FaturaTarihi.Value.Date <= endDateOnly
                    && (c.Silindi == 0 || c.Silindi == null)
                    && c.FaturaTuru == "SF"
                    && c.FaturaTipi == "F"
                    && c.FaturasiIptal != true);

            if (hasTimeFilter)
            {
                // Re-parsing the hh:mm:ss string gives the TimeSpan to compare, and invoices
                // without FaturaSaati drop out once a bound applies; for example, 10.01–12.01 with
                // 08:00–18:00 keeps invoices between 08:00 and 18:00 on each of the three days.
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

            // A null GenelToplam counts as zero, and this sum runs as its own database query
            // before the rows are fetched.
            var total = await query.SumAsync(c => c.GenelToplam ?? 0m, cancellationToken);

            // Rows keep the nullable Amount, so a row can show null while adding 0 to Total.
            var items = await query
                .Select(c => new DomesticSalesTotalListItemDto
                {
                    CaseName = c.CariIsim,
                    MovementType = c.FaturaTipi,
                    TransactionDate = c.FaturaTarihi,
                    DocumentNo = c.FaturaNo,
                    Description = c.CariIsim,
                    Amount = c.GenelToplam
                })
                .ToListAsync(cancellationToken);

            var response = new DomesticSalesTotalListResponse
            {
                Total = total,
                Data = items
            };

            return Response<DomesticSalesTotalListResponse>.SuccessResult(response);
        }

        /// <summary>
        /// Returns null for blank input, an empty string when the text is not a TimeSpan under the
        /// invariant culture, and otherwise hh:mm:ss, so "8:5" becomes "08:05:00".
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
