/*
 * Answers a MediatR request with one page of customers ranked by balance. The handler normalises
 * the search and paging inputs and builds one joined query of customers and movements. It runs
 * that query twice: once as a distinct customer count for the totals, and once grouped per
 * customer to sum the amounts and fetch the requested slice.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;

using ZensaRo.Application.Models;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.Customer.TopCreditorsList;

public class TopCreditorsListRequestHandler : IRequestHandler<TopCreditorsListRequest, Response<TopCreditorsListResponse>>
{
    /// <summary>
    /// Injected context that both queries below run against.
    /// </summary>
    private AppDbContext _db;

    public TopCreditorsListRequestHandler(AppDbContext db)
    {
        this._db = db;
    }

    public async Task<Response<TopCreditorsListResponse>> Handle(TopCreditorsListRequest request, CancellationToken cancellationToken)
    {
        // A search of "0", or a blank one, means no filtering; any other value is trimmed.
        var search = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search) ? "" : request.Search.Trim();
        
        int page = request.Page <= 1 ? 1 : request.Page;
        // Page and size are clamped to at least 1, so page 3 with size 20 skips 40 rows.
        var skip = (page - 1) * Math.Max(1, request.PageSize);
        var size = Math.Max(1, request.PageSize);

        // Status kontrolü: Sadece 'Silindi = false' olanlar alınmalı.
        // Join: hareketlerden silinmemiş olanlar alınıyor. Cariyi de kontrol ediyoruz.
        var joined = from c in _db.Cariler
                     join z in _db.CariHareketleri 
                         on c.CariID equals z.CariID
                     where (string.IsNullOrEmpty(search) || (c.CariKod != null && c.CariKod.Contains(search)) || (c.CariIsim != null && c.CariIsim.Contains(search)))
                        && z.Silindi == false 
                        && c.Silindi != true 
                        && c.Durum == true
                     select new { z, c };

        // Distinct CariID count
        var distinctCount = await joined.Select(x => x.c.CariID).Distinct().CountAsync(cancellationToken);
        // Rounds up, so 45 customers at size 20 gives 3 pages, and no customers gives 0.
        var totalPages = distinctCount == 0 ? 0 : (int)Math.Ceiling(distinctCount / (double)size);

        // Unified group build with Join and computed totals
        var grouped = from x in joined
                      group x.z by new { x.z.CariID, x.c.CariIsim, x.c.CariKod } into s
                      select new CustomerBalanceListItemDto
                      {
                          CustomerId = s.Key.CariID,
                          CustomerName = s.Key.CariIsim,
                          CustomerCode = s.Key.CariKod,
                          Debit = s.Sum(t => t.Borc),
                          Credit = s.Sum(t => t.Alacak),
                          Balance = s.Sum(t => t.Borc) - s.Sum(t => t.Alacak)
                      };

        // Sorting happens before Skip and Take, so each page follows the balance order.
        var data = await grouped.OrderBy(x => x.Balance).Skip(skip).Take(size).ToListAsync(cancellationToken);

        return Response<TopCreditorsListResponse>.SuccessResult(new TopCreditorsListResponse
        {
            Data = data,
            TotalCount = distinctCount,
            TotalPages = totalPages,
            PageNumber = page,
            PageSize = size
        });
    }
}
