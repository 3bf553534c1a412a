/*
 * Lists active customers ranked by outstanding balance, one page at a time. The handler first
 * normalises the search text and paging values. It then counts the distinct matching customers,
 * and runs a second query with the same filters that sums each customer's non-deleted transactions
 * into debit, credit and balance, orders by balance descending and takes the requested page. Both
 * queries inner-join customers to transactions, so a customer with no non-deleted transaction is
 * left out of both the count and the data. The response echoes the normalised page and page size,
 * not the raw request values.
 */
using ZensaRo.Application.Features.PreAccounting.CustomerBalanceList;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.PreAccounting.TopDebtorsList;

public class TopDebtorsListRequestHandler
    : IRequestHandler<TopDebtorsListRequest, Response<TopDebtorsListResponse>>
{
    private readonly AppDbContext _db;

    public TopDebtorsListRequestHandler(AppDbContext db)
    {
        _db = db;
    }

    public async Task<Response<TopDebtorsListResponse>> Handle(
        TopDebtorsListRequest request,
        CancellationToken cancellationToken)
    {
        // --------------------------------------------------
        // Filters
        // --------------------------------------------------
        var search = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search)
            ? ""
            : request.Search.Trim();

        // A page of zero or below becomes 1 and a PageSize below 1 becomes 1, so skip is never
        // negative; for example, page 3 with PageSize 20 gives skip 40 and take 20.
        var page = request.Page <= 1 ? 1 : request.Page;
        var skip = (page - 1) * Math.Max(1, request.PageSize);
        var take = Math.Max(1, request.PageSize);

        // --------------------------------------------------
        // Count (paged UI needs this)
        // --------------------------------------------------
        var totalCount = await (
            from c in _db.Cariler
            join z in _db.CariHareketleri
                on c.CariID equals z.CariID
            where
                // Search filter
                (
                    string.IsNullOrEmpty(search) ||
                    (c.CariKod != null && c.CariKod.Contains(search)) ||
                    (c.CariIsim != null && c.CariIsim.Contains(search))
                ) &&

                (z.Silindi == false) &&

                // Customer active
                (c.Silindi != true) &&
                (c.Durum == true)
            select c.CariID)
            .Distinct()
            .CountAsync(cancellationToken);

        // Zero matches give zero pages rather than one; otherwise the page count rounds up, so 45
        // customers at 20 per page give 3 pages.
        var totalPages = totalCount == 0
            ? 0
            : (int)Math.Ceiling(totalCount / (double)take);

        // --------------------------------------------------
        // Page data
        // --------------------------------------------------
        var baseQuery =
            from c in _db.Cariler
            join z in _db.CariHareketleri
                on c.CariID equals z.CariID
            where
                // Search filter
                (
                    string.IsNullOrEmpty(search) ||
                    (c.CariKod != null && c.CariKod.Contains(search)) ||
                    (c.CariIsim != null && c.CariIsim.Contains(search))
                ) &&

                (z.Silindi == false) &&

                // Customer active
                (c.Silindi != true) &&
                (c.Durum == true)

            group z by new { z.CariID, c.CariIsim, c.CariKod } into s
            select new CustomerBalanceListItemDto
            {
                // Balance is the summed debits minus the summed credits of the group, so Borc
                // totalling 500 and Alacak totalling 200 give a balance of 300.
                CustomerId = s.Key.CariID,
                CustomerName = s.Key.CariIsim,
                CustomerCode = s.Key.CariKod,
                Debit = s.Sum(t => t.Borc),
                Credit = s.Sum(t => t.Alacak),
                Balance = (s.Sum(t => t.Borc) - s.Sum(t => t.Alacak))
            };

        // Ordering comes before Skip and Take so the paging slices the ranked list, with the
        // highest balances first.
        var data = await baseQuery
            .OrderByDescending(x => x.Balance)
            .Skip(skip)
            .Take(take)
            .ToListAsync(cancellationToken);

        return Response<TopDebtorsListResponse>.SuccessResult(new TopDebtorsListResponse
        {
            Data = data,
            TotalCount = totalCount,
            TotalPages = totalPages,
            PageNumber = page,
            PageSize = take
        });
    }
}
