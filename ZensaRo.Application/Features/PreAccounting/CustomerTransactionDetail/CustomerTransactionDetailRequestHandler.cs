/*
 * Handles a MediatR request by turning its raw search, paging, date/time and id inputs into one EF
 * Core query over CariHareketleri joined to Cariler. The query runs twice: once for the count,
 * then ordered and paged for the rows. Date strings go through NormalizeDateString and then
 * TryParseDate, and time strings through TryParseTime. An unparsable date returns a failed
 * Response before any database call. The id filter is an expression tree from
 * BuildCariIdOrExpression, and the handler's only state is the injected AppDbContext.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.PreAccounting.CustomerTransactionDetail
{
    public class CustomerTransactionDetailRequestHandler : IRequestHandler<CustomerTransactionDetailRequest, Response<CustomerTransactionDetailResponse>>
    {
        private AppDbContext _db;

        public CustomerTransactionDetailRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<CustomerTransactionDetailResponse>> Handle(CustomerTransactionDetailRequest request, CancellationToken cancellationToken)
        {
            // A search of "0" counts as no search; the resulting empty string makes the
            // IsNullOrEmpty branch of the join's where clause true, so every customer passes the
            // text test.
            string search = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search)
                ? ""
                : request.Search.Trim();

            // Page 0 or below becomes 1, and PageSize 0 or below becomes 1. skip is a zero-based
            // page index, so Page 3 with PageSize 20 gives skip 2 and later Skip(40).
            int currentpage = request.Page <= 1 ? 1 : request.Page;
            int skip = currentpage - 1;
            int pageSize = Math.Max(1, request.PageSize);

            DateTime? startFilter = null;
            DateTime? endFilter = null;

            // The date range applies only when both dates are given; with just one, no date or
            // time filter is added at all.
            if (!string.IsNullOrWhiteSpace(request.StartDate) &&
                !string.IsNullOrWhiteSpace(request.EndDate))
            {
                // z -> : (8:30z28 → 8:30:28)
                string startStr = NormalizeDateString(request.StartDate ?? "");
                string endStr = NormalizeDateString(request.EndDate ?? "");

                if (!TryParseDate(startStr, out var startDate) || !TryParseDate(endStr, out var endDate))
                {
                    // Returned before the query is built, so a bad date never reaches the
                    // database.
                    return Response<CustomerTransactionDetailResponse>.Fail(new[]
                    {
                        "Geçersiz tarih formatı. Örnek: dd.MM.yyyy (01.01.2025)."
                    });
                }

                // .Date drops any time part the date strings carried, so the time of day comes
                // only from StartTime and EndTime.
                startFilter = startDate.Date;
                endFilter = endDate.Date;

                // An unparsable StartTime is ignored and the start stays at midnight.
                if (!string.IsNullOrWhiteSpace(request.StartTime) &&
                    TryParseTime(request.StartTime.Trim(), out var startTimeSpan))
                {
                    startFilter = startFilter.Value.Add(startTimeSpan);
                }

                if (!string.IsNullOrWhiteSpace(request.EndTime) &&
                    TryParseTime(request.EndTime.Trim(), out var endTimeSpan))
                {
                    endFilter = endFilter.Value.Add(endTimeSpan);
                }
                else
                {
                    // Used both when EndTime is missing and when it fails to parse, making the end
                    // date inclusive up to 23:59:59.
                    endFilter = endFilter.Value.Add(new TimeSpan(23, 59, 59));
                }
            }

            // A null or empty list yields an empty array, which skips the id filter below.
            int[] cariIds = request.CariIds != null && request.CariIds.Count > 0
                ? request.CariIds.ToArray()
                : Array.Empty<int>();

            var baseQuery = _db.CariHareketleri
                .Where(c => c.Silindi == false);

            if (startFilter.HasValue)
            {
                // Rows whose Tarih is null are excluded whenever either bound is active.
                baseQuery = baseQuery.Where(c => c.Tarih != null && c.Tarih >= startFilter);
            }

            if (endFilter.HasValue)
            {
                baseQuery = baseQuery.Where(c => c.Tarih != null && c.Tarih <= endFilter);
            }

            if (cariIds.Length > 0)
            {
                // Adds a CariID equality test for each requested id; see BuildCariIdOrExpression
                // for the exact shape.
                baseQuery = baseQuery.Where(BuildCariIdOrExpression(cariIds));
            }

            // The inner join drops movements with no matching Cariler row, and the search matches
            // if either CariKod or CariIsim contains the text.
            var query = from c in baseQuery
                        join z in _db.Cariler on c.CariID equals z.CariID
                        where ((string.IsNullOrEmpty(search))
                              || (z.CariKod != null && z.CariKod.Contains(search))
                              || (z.CariIsim != null && z.CariIsim.Contains(search)))
                                 && z.Silindi != true
                                 && z.Durum == true
                        select new CustomerTransactionDetailItemDto
                        {
                            TransactionId = c.CariHareketleriID,
                            ParentId = c.UstID,
                            CustomerId = c.CariID,
                            CustomerName = z.CariIsim,
                            CustomerCode = z.CariKod,
                            Date = c.Tarih,
                            DocumentNo = c.FisNo,
                            TransactionType = c.HareketTipi,
                            DebitCredit = c.BA,
                            Debit = c.Borc,
                            Credit = c.Alacak,
                            Description = c.Aciklama
                        };

            // The count is taken on the unordered query so it covers all matching rows, not just
            // the page.
            int totalCount = await query.CountAsync(cancellationToken);
            // For example, 45 rows with pageSize 20 gives 2.25, rounded up to 3; zero rows gives 0
            // pages.
            int totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling(totalCount / (double)pageSize);

            // A page past the last one returns an empty Data list, while PageNumber still echoes
            // the requested page.
            var items = await query
                .OrderByDescending(c => c.Date)
                .Skip(skip * pageSize)
                .Take(pageSize)
                .ToListAsync(cancellationToken);

            return Response<CustomerTransactionDetailResponse>.SuccessResult(new CustomerTransactionDetailResponse
            {
                Data = items,
                TotalCount = totalCount,
                TotalPages = totalPages,
                PageNumber = currentpage,
                PageSize = pageSize
            });
        }

        /// <summary>
        /// For ids {4, 9} this builds c =&gt; c.CariID != null &amp;&amp; (c.CariID == 4 ||
        /// c.CariID == 9). The constants are typed int? to match the nullable CariID, and an empty
        /// or null array yields an always-true predicate.
        /// </summary>
        private static Expression<Func<CariHareketleri, bool>> BuildCariIdOrExpression(int[] ids)
        {
            if (ids == null || ids.Length == 0)
                return _ => true;

            var param = Expression.Parameter(typeof(CariHareketleri), "c");
            var memberAccess = Expression.Property(param, nameof(CariHareketleri.CariID));

            Expression body = Expression.Equal(
                memberAccess,
                Expression.Constant(ids[0], typeof(int?)));

            for (int i = 1; i < ids.Length; i++)
            {
                // Each further id wraps the previous body in another OrElse, giving a left-nested
                // chain as long as the array.
                body = Expression.OrElse(body, Expression.Equal(
                    memberAccess,
                    Expression.Constant(ids[i], typeof(int?))));
            }

            body = Expression.AndAlso(
                Expression.NotEqual(memberAccess, Expression.Constant(null, typeof(int?))),
                body);

            return Expression.Lambda<Func<CariHareketleri, bool>>(body, param);
        }

        /// <summary>
        /// TryParseExact tries these with the invariant culture; the two-digit-year forms are
        /// included.
        /// </summary>
        private static readonly string[] DateFormats = new[]
        {
            "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy", "d.M.yy", "yyyy-MM-dd", "dd-MM-yyyy", "d-M-yyyy", "dd/MM/yyyy"
        };
        private static readonly string[] TimeFormats = new[] { "HH:mm:ss", "HH:mm", "H:mm:ss", "H:mm", "HH", "%H" };

        /// <summary>
        /// Tarih stringini normalize eder: boşlukları kırpar ve z karakterini : ile değiştirir.
        /// </summary>
        private static string NormalizeDateString(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return s;
            // Every lowercase z in the string is replaced, not only one between time parts.
            return s.Trim().Replace("z", ":");
        }

        private static bool TryParseDate(string dateStr, out DateTime date)
        {
            date = default;
            if (string.IsNullOrWhiteSpace(dateStr)) return false;

            // Önce bilinen formatlarla parse
            if (DateTime.TryParseExact(dateStr, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return true;

            // TR kültürü: gün.ay.yıl olan formatı da kabul et (yerel ayarlarda farklı olsa bile)
            var trCulture = CultureInfo.GetCultureInfo("tr-TR");
            // If no exact format matches, general parsing is tried with tr-TR and then with the
            // invariant culture.
            if (DateTime.TryParse(dateStr, trCulture, DateTimeStyles.None, out date))
                return true;

            return DateTime.TryParse(dateStr, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        private static bool TryParseTime(string time, out TimeSpan ts)
        {
            // TimeSpan parsing comes first for text with a colon, such as 8:30 or 8:30:28. The
            // TimeFormats fallback parses through DateTime, so only a time of day can result.
            if (time.Contains(':') && TimeSpan.TryParse(time, CultureInfo.InvariantCulture, out ts))
                return true;

            if (DateTime.TryParseExact(time, TimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime))
            {
                ts = dateTime.TimeOfDay;
                return true;
            }

            ts = default;
            return false;
        }
    }
}
