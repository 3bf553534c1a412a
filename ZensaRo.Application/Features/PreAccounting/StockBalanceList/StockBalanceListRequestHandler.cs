/*
 * Returns one page of stock rows from vw_Stoklar together with per-stock sums from
 * StokHareketleri. The request is normalised first, and the filtered query is counted and then
 * paged by StokKod. Only the stock ids on that page are looked up in StokHareketleri. Their sums
 * go into a dictionary keyed by stock id, which the final projection reads.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.PreAccounting.StockBalanceList
{
    public class StockBalanceListRequestHandler
        : IRequestHandler<StockBalanceListRequest, Response<StockBalanceListResponse>>
    {
        private readonly AppDbContext _db;

        public StockBalanceListRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        public async Task<Response<StockBalanceListResponse>> Handle(
            StockBalanceListRequest request,
            CancellationToken cancellationToken)
        {
            // A Search of "0", null or whitespace means no filter; any other value is trimmed, so
            // " 0 " becomes "0" and is used as a search term.
            var search = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search) ? "" : request.Search.Trim();

            // Page 0 or below is treated as page 1, and PageSize below 1 becomes 1; pageNumber is
            // the zero-based index for Skip.
            var page = request.Page <= 1 ? 1 : request.Page;
            var pageNumber = page - 1;
            var pageSizeInt = Math.Max(1, request.PageSize);

            var query = _db.vw_Stoklar
                .Where(x => x.Durumu == true && x.Silindi != true);

            if (!string.IsNullOrEmpty(search))
            {
                query = query.Where(x =>
                    (x.StokIsim != null && x.StokIsim.Contains(search)) ||
                    (x.StokKod != null && x.StokKod.Contains(search)) ||
                    (x.Barkod != null && x.Barkod.Contains(search)));
            }

            // The count runs before paging, so the totals cover every match. For example, 45
            // matches with PageSize 20 give Math.Ceiling(2.25) = 3 pages, and page 3 skips 40 rows
            // and takes 5.
            var totalCount = await query.CountAsync(cancellationToken);
            var totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling(totalCount / (double)pageSizeInt);

            var stocks = await query
                .OrderBy(x => x.StokKod)
                .Skip(pageNumber * pageSizeInt)
                .Take(pageSizeInt)
                .ToListAsync(cancellationToken);

            // Rows without a StokID get no movement lookup, and Distinct stops a repeated id from
            // being queried twice.
            var stockIds = stocks
                .Where(x => x.StokID.HasValue)
                .Select(x => x.StokID!.Value)
                .Distinct()
                .ToList();

            var movementByStock = new Dictionary<int, (decimal InQuantity, decimal OutQuantity)>();
            if (stockIds.Count > 0)
            {
                foreach (var stockId in stockIds)
                {
                    // This runs one grouped query per id. The decimal? cast lets an empty G or C
                    // subset sum to null, which then becomes 0. A stock with no matching rows
                    // yields a null movement, so every id is still stored, at least as (0, 0).
                    var movement = await _db.StokHareketleri
                        .Where(h => h.StokID == stockId && h.Silindi != true && h.Islenmis == true)
                        .GroupBy(h => h.StokID)
                        .Select(g => new
                        {
                            InQuantity = g.Where(h => h.GC == "G").Sum(h => (decimal?)h.TemelMiktar) ?? 0m,
                            OutQuantity = g.Where(h => h.GC == "C").Sum(h => (decimal?)h.TemelMiktar) ?? 0m
                        })
                        .FirstOrDefaultAsync(cancellationToken);

                    var inQuantity = movement?.InQuantity ?? 0m;
                    var outQuantity = movement?.OutQuantity ?? 0m;
                    movementByStock[stockId] = (inQuantity, outQuantity);
                }
            }

            var items = stocks
                .Select(x => new StockBalanceListItemDto
                {
                    StockId = x.StokID,
                    StockCode = x.StokKod,
                    StockName = x.StokIsim,
                    InQuantity = x.StokID.HasValue && movementByStock.TryGetValue(x.StokID.Value, out var movementIn)
                        ? movementIn.InQuantity
                        : null,
                    OutQuantity = x.StokID.HasValue && movementByStock.TryGetValue(x.StokID.Value, out var movementOut)
                        ? movementOut.OutQuantity
                        : null,
                    Balance = x.Bakiye ?? 0m,
                    Unit = x.OlcuBirimi
                })
                .ToList();

            // PageNumber echoes the corrected page; asking for a page past the last one returns
            // empty Data with the real totals.
            return Response<StockBalanceListResponse>.SuccessResult(new StockBalanceListResponse
            {
                Data = items,
                TotalCount = totalCount,
                TotalPages = totalPages,
                PageNumber = page,
                PageSize = pageSizeInt
            });
        }
    }
}
