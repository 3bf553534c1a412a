/*
 * Reads non-deleted stock movements, optionally narrowed by a name substring and an inclusive
 * date-time range, and returns one page of per-item totals ranked by outgoing quantity. Handle
 * normalizes search and paging, then gets the range from TryParseDateRange, which uses
 * TryParseTime for optional clock times. A parse failure returns before any database call.
 * Otherwise one filtered query runs twice: once for the distinct item count and once for the
 * grouped page.
 */
using ZensaRo.Application.Features.PreAccounting.StockBalanceList;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.PreAccounting.TopSellingProductsList
{
    public class TopSellingProductsListRequestHandler : IRequestHandler<TopSellingProductsListRequest, Response<TopSellingProductsListResponse>>
    {
        private AppDbContext _db;
        public TopSellingProductsListRequestHandler(AppDbContext db) { _db = db; }
        /// <summary>
        /// These are tried in order with invariant culture. A value that carries a time part
        /// matches none of them.
        /// </summary>
        private static readonly string[] DateFormats =
        {
            "dd.MM.yyyy", "d.M.yyyy",
            "dd.MM.yy", "d.M.yy",
            "yyyy-MM-dd",
            "dd/MM/yyyy"
        };

        /// <summary>
        /// Used by TryParseTime when TimeSpan parsing is skipped or has failed.
        /// </summary>
        private static readonly string[] TimeFormats =
        {
            "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H"
        };

        public async Task<Response<TopSellingProductsListResponse>> Handle(
            TopSellingProductsListRequest request,
            CancellationToken cancellationToken)
        {
            // ✅ DateTime filtering (StartDate & EndDate)
            DateTime? startFilter = null;
            DateTime? endFilter = null;

            // Parsing starts when either bound is present, and TryParseDateRange then rejects a
            // lone bound, so a request with only StartDate gets a failure rather than an
            // open-ended range.
            if (!string.IsNullOrWhiteSpace(request.StartDate) || !string.IsNullOrWhiteSpace(request.EndDate))
            {
                if (!TryParseDateRange(request, out var s, out var e, out var fail))
                    return fail;

                startFilter = s;
                endFilter = e;
            }

            // A search of "0" counts as empty, so no name filter is applied.
            string search = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search) ? "" : request.Search.Trim();

            // Non-positive pages become 1 and page sizes below 1 become 1, which keeps Skip
            // non-negative and the page division non-zero.
            int page = request.Page <= 0 ? 1 : request.Page;
            int pageSize = Math.Max(1, request.PageSize);

            // ✅ Query
            var query = _db.StokHareketleri
            .Where(c => c.Silindi == false &&
                (string.IsNullOrEmpty(search) || (c.StokIsim != null && c.StokIsim.Contains(search))));

            // ✅ Apply DateTime filter (string -> DateTime? fix)
            if (startFilter.HasValue)
                query = query.Where(c => c.IslemTarihi != null && c.IslemTarihi >= startFilter);


            // Both bounds are inclusive. When either bound is set, movements with no transaction
            // date are dropped.
            if (endFilter.HasValue)
                query = query.Where(c => c.IslemTarihi != null && c.IslemTarihi <= endFilter);


            // ✅ Total count
            var totalCount = await query.Select(c => c.StokID).Distinct().CountAsync(cancellationToken);

            // For example, 45 distinct items with a page size of 20 give 3 pages, and page 3 skips
            // 40 items and holds 5.
            var totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling(totalCount / (double)pageSize);

            // Grouping and sums run in the database. Balance is incoming minus outgoing: G rows of
            // 10 and 5 with a C row of 8 give In 15, Out 8, Balance 7. Rows marked neither G nor C
            // add to no total.
            var data = await query
                .GroupBy(c => new { c.StokID, c.StokIsim, c.Birim })
                .Select(s => new StockBalanceListItemDto
                {
                    StockId = s.Key.StokID,
                    StockCode = s.Key.StokIsim,
                    StockName = s.Key.StokIsim,

                    InQuantity = s.Where(t => t.GC == "G").Sum(t => t.Miktar),
                    OutQuantity = s.Where(t => t.GC == "C").Sum(t => t.Miktar),

                    Balance = s.Where(t => t.GC == "G").Sum(t => t.Miktar) - s.Where(t => t.GC == "C").Sum(t => t.Miktar),

                    Unit = s.Key.Birim
                })
                .OrderByDescending(c => c.OutQuantity)
                .Skip((page - 1) * pageSize)
                .Take(pageSize)
                .ToListAsync(cancellationToken);

            return Response<TopSellingProductsListResponse>.SuccessResult(new()
            {
                Data = data,
                TotalCount = totalCount,
                TotalPages = totalPages,
                PageNumber = page,
                PageSize = pageSize
            });
        }

        private static bool TryParseDateRange(
            TopSellingProductsListRequest request,
            out DateTime start,
            out DateTime end,
            out Response<TopSellingProductsListResponse> fail)
        {
            fail = null!;

            // Each lowercase z becomes a colon before trimming. A null bound becomes an empty
            // string, so the check below catches it.
            var startDatePart = (request.StartDate?.Replace("z", ":")?.Trim() ?? "");
            var endDatePart = (request.EndDate?.Replace("z", ":")?.Trim() ?? "");

            if (string.IsNullOrWhiteSpace(startDatePart) || string.IsNullOrWhiteSpace(endDatePart))
            {
                start = default;
                end = default;
                fail = Response<TopSellingProductsListResponse>.Fail(
                    "StartDate ve EndDate birlikte verilmelidir.");
                return false;
            }

            // ✅ Date parse
            if (!DateTime.TryParseExact(startDatePart, DateFormats, CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out start)
                ||
                !DateTime.TryParseExact(endDatePart, DateFormats, CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out end))
            {
                // Reached when either bound matches none of DateFormats.
                start = default;
                end = default;
                fail = Response<TopSellingProductsListResponse>.Fail(
                    "Geçersiz tarih formatı. Örnek: dd.MM.yyyy (01.01.2026).");
                return false;
            }

            // Any time part is dropped so the optional times below are added to midnight.
            start = start.Date;
            end = end.Date;

            // ✅ optional times: StartTime/EndTime
            if (!string.IsNullOrWhiteSpace(request.StartTime) &&
                TryParseTime(request.StartTime.Trim(), out var st))
            {
                // An unparsable StartTime is ignored, so the range starts at midnight.
                start = start.Add(st);
            }

            // A given EndTime such as 18:30 ends the range at 18:30. A missing or unparsable one
            // extends it to 23:59:59 so the end day is included.
            if (!string.IsNullOrWhiteSpace(request.EndTime) &&
                TryParseTime(request.EndTime.Trim(), out var et))
            {
                end = end.Add(et);
            }
            else
            {
                // ✅ EndTime verilmezse gün sonuna kadar
                end = end.Add(new TimeSpan(23, 59, 59));
            }

            return true;
        }

        /// <summary>
        /// When neither parse succeeds, ts stays at its default and false is returned.
        /// </summary>
        private static bool TryParseTime(string time, out TimeSpan ts)
        {
            // HH:mm or HH:mm:ss
            if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
                return true;

            // fallback: parse as DateTime then use TimeOfDay
            if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out var dt))
            {
                ts = dt.TimeOfDay;
                return true;
            }

            ts = default;
            return false;
        }
    }
}
