/*
 * Answers a cash-desk transaction report request by turning the request's text dates,
 * semicolon-separated desk names and search text into one Entity Framework query. The desk names
 * are resolved to desk ids first. Those ids then filter the transaction table, which is joined to
 * desks and currencies and narrowed to the date range. Search is applied to the projected rows,
 * and the rows are ordered newest first. The total is counted before any paging, and a page is cut
 * only when both page number and page size are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.PreAccounting.CaseTransactionReport
{
    public class CaseTransactionReportRequestHandler(AppDbContext db) : IRequestHandler<CaseTransactionReportRequest, Response<CaseTransactionReportResponse>>
    {
        public async Task<Response<CaseTransactionReportResponse>> Handle(CaseTransactionReportRequest request, CancellationToken cancellationToken)
        {
            // DateTime.Parse throws a FormatException on text it cannot read, and the validator
            // only checks that both dates are not empty.
            var start = DateTime.Parse(request.StartDate);
            var end = DateTime.Parse(request.EndDate);
            // The search text is trimmed and lowercased here, and the columns are lowercased in
            // the filter below, so the match ignores case.
            string? search = request.Search?.Trim().ToLower();

            // Blank segments are dropped and the rest are trimmed. For example, "Main; ;Branch "
            // becomes ["Main", "Branch"], and a null or blank value gives an empty array.
            var caseNames = !string.IsNullOrWhiteSpace(request.CaseNames)
                ? request.CaseNames.Split(';')
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .Select(x => x.Trim())
                    .ToArray()
                : Array.Empty<string>();

            // The desks are read into memory as ids and then used as constants in the transaction
            // filter. When the name array is empty, the name predicate is always true, so every
            // desk id is returned.
            var kasaIdList = (await db.Kasalar
                    .Where(BuildKasaNameOrExpression(caseNames))
                    .Select(k => (int?)k.KasaID)
                    .ToListAsync(cancellationToken))
                .Where(id => id.HasValue)
                .Select(id => id.Value)
                .ToList();

            // Both joins are inner joins, so a transaction with no matching desk or currency row
            // is left out. The casts to int? let nullable and non-nullable key columns compare as
            // one type. Both date bounds are inclusive.
            IQueryable<CaseTransactionReportItemDto> query =
                from h in db.KasaHareketleri.Where(BuildKasaIdOrExpression(kasaIdList))
                join k in db.Kasalar on (int?)h.KasaID equals (int?)k.KasaID
                join c in db.Currencies on (int?)h.DovizID equals (int?)c.CurrencyID
                where h.IslemTarihi >= start && h.IslemTarihi <= end
                select new CaseTransactionReportItemDto
                {
                    TransactionDate = h.IslemTarihi,
                    CaseName = k.KasaIsim,
                    Type = h.Tip,
                    DocumentNo = h.BelgeNo,
                    Description = h.Aciklama,
                    MovementType = h.IslemTipi,
                    Amount = h.Tutar,
                    CurrencyCode = c.CurrencyCode,
                    CurrencyAmount = h.DovizTutar,
                    IsForeignCurrency = h.Dovizli
                };

            if (!string.IsNullOrWhiteSpace(search))
            {
                // The filter runs on the projected DTO, which EF translates back to the underlying
                // columns. A row matches if any one of document number, description or type
                // contains the text.
                query = query.Where(x =>
                    (x.DocumentNo != null && x.DocumentNo.ToLower().Contains(search)) ||
                    (x.Description != null && x.Description.ToLower().Contains(search)) ||
                    (x.Type != null && x.Type.ToLower().Contains(search))
                );
            }

            var orderedQuery = query.OrderByDescending(x => x.TransactionDate);

            // The count covers every filtered row, not only the requested page.
            int totalCount = await orderedQuery.CountAsync(cancellationToken);
            int totalPages = 0;

            // Paging happens only when both values are present. If only one is sent, the whole
            // result comes back unpaged.
            if (request.PageNumber.HasValue && request.PageSize.HasValue)
            {
                int pageNumber = request.PageNumber.Value;
                int pageSize = request.PageSize.Value;
                // For example, page 3 with size 20 skips 40 rows and takes the next 20.
                var pagedData = await orderedQuery.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToListAsync(cancellationToken);

                // For example, 45 rows at size 20 gives ceil(2.25) = 3 pages. On page 2 that makes
                // HasNextPage true and HasPreviousPage true.
                totalPages = (int)Math.Ceiling((double)totalCount / pageSize);
                return Response<CaseTransactionReportResponse>.SuccessResult(new CaseTransactionReportResponse
                {
                    Data = pagedData,
                    TotalCount = totalCount,
                    TotalPages = totalPages,
                    PageNumber = pageNumber,
                    PageSize = pageSize,
                    HasNextPage = pageNumber < totalPages,
                    HasPreviousPage = pageNumber > 1
                });
            }

            var data = await orderedQuery.ToListAsync(cancellationToken);

            // An unpaged result is reported as one page whose size equals the row count, even when
            // there are zero rows.
            totalPages = 1;

            return Response<CaseTransactionReportResponse>.SuccessResult(new CaseTransactionReportResponse
            {
                Data = data,
                TotalCount = totalCount,
                TotalPages = totalPages,
                PageNumber = 1,
                PageSize = totalCount,
                HasNextPage = false,
                HasPreviousPage = false
            });
        }

        /// <summary>
        /// Builds k.KasaID != null &amp;&amp; (k.KasaID == id0 || k.KasaID == id1 ...), with each
        /// constant typed as int? to match the property. For ids [3, 7] this gives KasaID != null
        /// &amp;&amp; (KasaID == 3 || KasaID == 7). An empty list matches no row.
        /// </summary>
        private static Expression<Func<Domain.Entities.Case.KasaHareketleri, bool>> BuildKasaIdOrExpression(IList<int> ids)
        {
            if (ids == null || ids.Count == 0) return _ => false;

            var p = Expression.Parameter(typeof(Domain.Entities.Case.KasaHareketleri), "k");
            var left = Expression.Property(p, "KasaID");
            Expression body = Expression.Equal(left, Expression.Constant(ids[0], typeof(int?)));
            for (int i = 1; i < ids.Count; i++)
                body = Expression.OrElse(body, Expression.Equal(left, Expression.Constant(ids[i], typeof(int?))));

            body = Expression.AndAlso(Expression.NotEqual(left, Expression.Constant(null, typeof(int?))), body);
            return Expression.Lambda<Func<Domain.Entities.Case.KasaHareketleri, bool>>(body, p);
        }

        /// <summary>
        /// Builds an OR of exact, case-as-stored equality tests on KasaIsim, one for each name. An
        /// empty array matches every desk.
        /// </summary>
        private static Expression<Func<Domain.Entities.Case.Kasalar, bool>> BuildKasaNameOrExpression(string[] names)
        {
            if (names == null || names.Length == 0) return _ => true;
            var p = Expression.Parameter(typeof(Domain.Entities.Case.Kasalar), "ka");
            var left = Expression.Property(p, "KasaIsim");
            Expression body = Expression.Equal(left, Expression.Constant(names[0], typeof(string)));
            for (int i = 1; i < names.Length; i++)
                body = Expression.OrElse(body, Expression.Equal(left, Expression.Constant(names[i], typeof(string))));
            return Expression.Lambda<Func<Domain.Entities.Case.Kasalar, bool>>(body, p);
        }

        /// <summary>
        /// Splits text such as "14z30" (z is read as a colon). The first part becomes hours clamped
        /// to 0–23, the second becomes minutes clamped to 0–59, and the third becomes seconds
        /// clamped to 0–59. A missing third part gives 59 when isEnd is true and 0 otherwise, so
        /// "14z30" with isEnd becomes 14:30:59. Parts that are not numbers become 0.
        /// </summary>
        private static TimeSpan ParseTime(string timeStr, bool isEnd)
        {
            var parts = timeStr.Replace("z", ":").Split(':', StringSplitOptions.RemoveEmptyEntries);
            int hour = parts.Length == 0 ? 0 : (int.TryParse(parts[0], out var vhour) ? Math.Clamp(vhour, 0, 23) : 0);
            int min = parts.Length > 1 && int.TryParse(parts[1], out var vmin) ? Math.Clamp(vmin, 0, 59) : 0;
            int sn = parts.Length > 2 && int.TryParse(parts[2], out var vsn) ? Math.Clamp(vsn, 0, 59) : (isEnd ? 59 : 0);
            return new TimeSpan(hour, min, sn);
        }
    }
}
