/*
 * Builds a paged customer balance list with two database queries: one counts the distinct
 * qualifying customers, and the other groups their movements per customer and sums debit, credit
 * and balance for one page. Both queries use the same search and status filters, so the count
 * matches the grouped rows. The count and the normalized page size then give the page count,
 * returned in a success response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.PreAccounting.CustomerBalanceList
{
    public class CustomerBalanceListRequestHandler : IRequestHandler<CustomerBalanceListRequest, Response<CustomerBalanceListResponse>>
    {
        AppDbContext _db;

        public CustomerBalanceListRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<CustomerBalanceListResponse>> Handle(CustomerBalanceListRequest request, CancellationToken cancellationToken)
        {
            // A search of "0" is treated like an empty one, so every active customer matches.
            var search = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search)
                ? "" : request.Search.Trim();

            int page = request.Page <= 1 ? 1 : request.Page;
            // A page size below 1 is treated as 1 here and below; for example, page 3 with size 20
            // skips 40 groups.
            int skip = (page - 1) * Math.Max(1, request.PageSize);

            // 1) Distinct CustomerIds count (TotalCount)
            int totalCount = await _db.Cariler
                .Join(
                    _db.CariHareketleri,
                    c => c.CariID,
                    z => z.CariID,
                    (c, z) => new { c, z })
                .Where(x =>
                    // arama sadece customer bilgileri üzerinden
                    (String.IsNullOrEmpty(search)
                        || (x.c.CariKod != null && x.c.CariKod.Contains(search))
                        || (x.c.CariIsim != null && x.c.CariIsim.Contains(search)))
                    && x.z.Silindi == false
                    && x.c.Silindi != true
                    && x.c.Durum == true
                )
                .Select(x => x.c.CariID)   // group-by customerId eşdeğeri
                .Distinct()
                .CountAsync(cancellationToken);

            // 2) Page slice query
            var query =
                from c in _db.Cariler
                join z in _db.CariHareketleri on c.CariID equals z.CariID
                where (String.IsNullOrEmpty(search)
                        || (c.CariKod != null && c.CariKod.Contains(search))
                        || (c.CariIsim != null && c.CariIsim.Contains(search)))
                    && z.Silindi == false
                    && c.Silindi != true
                    && c.Durum == true
                group z by new { z.CariID, c.CariIsim, c.CariKod } into s
                select new CustomerBalanceListItemDto
                {
                    // The inner join drops customers with no non-deleted movement. A customer
                    // whose movements are all currency-flagged still appears with zero totals,
                    // because that flag is filtered inside each group rather than in the where
                    // clause.
                    CustomerId = s.Key.CariID,
                    CustomerName = s.Key.CariIsim,
                    CustomerCode = s.Key.CariKod,
                    Debit = s.Where(t => !(t.DovizHareketineIsle ?? false)).Sum(t => t.Borc ?? 0),
                    Credit = s.Where(t => !(t.DovizHareketineIsle ?? false)).Sum(t => t.Alacak ?? 0),
                    Balance = s.Where(t => !(t.DovizHareketineIsle ?? false)).Sum(t => (t.Borc ?? 0) - (t.Alacak ?? 0))
                };

            query = query.OrderBy(x => x.CustomerId).Skip(skip).Take(Math.Max(1, request.PageSize));

            // Grouping, sums and paging run in the database, and only this page's rows are loaded.
            var data = await query.ToListAsync(cancellationToken);

            // The division rounds up, so 45 customers at page size 20 give 3 pages.
            int totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling(totalCount / (double)Math.Max(1, request.PageSize));

            return Response<CustomerBalanceListResponse>.SuccessResult(new CustomerBalanceListResponse
            {
                Data = data,
                TotalCount = totalCount,
                TotalPages = totalPages,
                PageNumber = page,
                PageSize = Math.Max(1, request.PageSize)
            });
        }
    }
}
