/*
 * Runs two database queries over the same customer-to-movement inner join and filter, so customers
 * with no non-deleted movements never appear. The first query counts distinct customers and the
 * second groups, sorts and pages them. Both filters must stay identical, or the totals will not
 * match the pages.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using ZensaRo.Application.Features.Customer.TopCreditorsList;

namespace ZensaRo.Application.Features.Customer.TopDebtorsList;

public class TopDebtorsListRequestHandler: IRequestHandler<TopDebtorsListRequest, Response<TopDebtorsListResponse>>
{
    private AppDbContext _db;

    public TopDebtorsListRequestHandler(AppDbContext db) { _db = db; }

    public async Task<Response<TopDebtorsListResponse>> Handle(TopDebtorsListRequest request, CancellationToken cancellationToken)
    {
        // A search of "0", or a blank one, means no filter. Any other search is trimmed and
        // matched against code or name.
        string search = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search) ? "" : request.Search.Trim();
        // Page numbers below 1 are clamped to 1.
        int page = request.Page <= 1 ? 1 : request.Page;
        // This is a zero-based page index, not a row count; it is multiplied by take in the Skip
        // call. For page 3 with size 20, this is 2, so 40 rows are skipped.
        int skip = (page - 1);
        // A page size of zero or less becomes 1, which also keeps the page-count division below
        // from dividing by zero.
        int take = Math.Max(1, request.PageSize);

        // Toplam kayıt sayısı (grup sayısı)
        var totalCount = await (from c in _db.Cariler
                                join z in _db.CariHareketleri on c.CariID equals z.CariID
                                where (string.IsNullOrEmpty(search) || (c.CariKod != null && c.CariKod.Contains(search)) || (c.CariIsim != null && c.CariIsim.Contains(search)))
                                    && z.Silindi == false && c.Silindi != true && c.Durum == (bool?)true
                                select c.CariID).Distinct().CountAsync(cancellationToken);
        

        // For example, 45 customers at 20 per page gives Ceiling(2.25) = 3 pages.
        var totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling(totalCount / (double)take);

        // Gruplanmış listeyi veritabanında sırala, sayfala ve getir.
        var pageData = await (from c in _db.Cariler
                              join z in _db.CariHareketleri on c.CariID equals z.CariID
                              where (string.IsNullOrEmpty(search) || (c.CariKod != null && c.CariKod.Contains(search)) || (c.CariIsim != null && c.CariIsim.Contains(search)))
                                  && z.Silindi == false && c.Silindi != true && c.Durum == (bool?)true
                              group z by new { z.CariID, c.CariIsim, c.CariKod } into g
                              select new CustomerBalanceListItemDto
                              {
                                  CustomerId = g.Key.CariID,
                                  CustomerName = g.Key.CariIsim,
                                  CustomerCode = g.Key.CariKod,
                                  Debit = g.Sum(t => t.Borc),
                                  Credit = g.Sum(t => t.Alacak),
                                  Balance = g.Sum(t => t.Borc) - g.Sum(t => t.Alacak)
                              })
                              .OrderByDescending(x => x.Balance)
                              .Skip(skip * take)
                              .Take(take)
                              .ToListAsync(cancellationToken);

        // PageNumber and PageSize report the clamped values, not the raw request.
        return Response<TopDebtorsListResponse>.SuccessResult(new TopDebtorsListResponse
        {
            Data = pageData,
            TotalCount = totalCount,
            TotalPages = totalPages,
            PageNumber = page,
            PageSize = take
        });
    }
}
