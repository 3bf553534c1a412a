/*
 * Serves a paged request for active customers' debit and credit totals. It runs two queries with
 * the same filter. The first counts distinct matching customers to work out the page count. The
 * second groups each customer's non-deleted movements, sums debit and credit, sorts by balance and
 * takes one page. Both where-clauses must stay identical, or the totals and the listed rows
 * disagree. The inner join drops customers with no non-deleted movement from both results.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.PreAccounting.TopCreditorsList
{

    public class TopCreditorsListRequestHandler : IRequestHandler<TopCreditorsListRequest, Response<TopCreditorsListResponse>>
    {
        private readonly AppDbContext _db;

        public TopCreditorsListRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<TopCreditorsListResponse>> Handle(
                 TopCreditorsListRequest request,
                 CancellationToken cancellationToken)
        {
            // A blank search or the literal "0" turns the filter off; any other value is trimmed
            // and matched as a substring of the code or the name.
            var search = string.IsNullOrWhiteSpace(request.Search) || request.Search == "0" ? "" : request.Search.Trim();

            // Sayfalama parametreleri
            var pageNumber = request.Page <= 1 ? 1 : request.Page;
            // Page size is clamped to at least 1, so page 3 with size 20 skips 40 rows, and a size
            // of 0 becomes 1.
            var skip = (pageNumber - 1) * Math.Max(1, request.PageSize);
            var pageSize = Math.Max(1, request.PageSize);

            // 1) TOPLAM SAYI
            var totalCount = await (
                from c in _db.Cariler
                join z in _db.CariHareketleri on c.CariID equals z.CariID
                where (string.IsNullOrEmpty(search) ||
                       (c.CariKod != null && c.CariKod.Contains(search)) ||
                       (c.CariIsim != null && c.CariIsim.Contains(search)))
                   && z.Silindi == false
                   && c.Silindi != true
                   && c.Durum == true
                select c.CariID
            ).Distinct().CountAsync(cancellationToken);

            // The count is divided as a double and rounded up, so 45 customers at 20 per page give
            // 3 pages; no matches give 0 pages.
            var totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling(totalCount / (double)pageSize);

            // Balance is debit minus credit, sorted ascending, so debit 100 with credit 250
            // (balance -150) comes before a balance of 0.
            var dataBase = await (
                from c in _db.Cariler
                join z in _db.CariHareketleri on c.CariID equals z.CariID
                where (string.IsNullOrEmpty(search) ||
                       (c.CariKod != null && c.CariKod.Contains(search)) ||
                       (c.CariIsim != null && c.CariIsim.Contains(search)))
                   && z.Silindi == false
                   && c.Silindi != true
                   && c.Durum == true
                select new { c, z }
            )
            .GroupBy(x => new { x.z.CariID, x.c.CariIsim, x.c.CariKod })
            .Select(s => new CustomerBalanceListItemDto
            {
                CustomerId = s.Key.CariID,
                CustomerName = s.Key.CariIsim,
                CustomerCode = s.Key.CariKod,
                Debit = s.Sum(t => t.z.Borc),
                Credit = s.Sum(t => t.z.Alacak),
                Balance = s.Sum(t => t.z.Borc) - s.Sum(t => t.z.Alacak)
            })
            .OrderBy(x => x.Balance)
            .Skip(skip)
            .Take(pageSize)
            .ToListAsync(cancellationToken);

            var response = new TopCreditorsListResponse
            {
                Data = dataBase,
                TotalCount = totalCount,
                TotalPages = totalPages,
                PageNumber = pageNumber,
                PageSize = pageSize
            };

            // Always reports success; a page past the end returns empty Data alongside the real
            // totals.
            return Response<TopCreditorsListResponse>.SuccessResult(response);
        }
    }
}
