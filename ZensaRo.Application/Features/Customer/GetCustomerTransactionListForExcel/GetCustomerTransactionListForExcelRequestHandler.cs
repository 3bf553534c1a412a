/*
 * Builds a filtered, sorted list of non-deleted customer transactions, each joined to its
 * customer, and tags every row with that customer's overall balance. It checks two permissions,
 * narrows the query step by step from the request, runs it, then runs a second query that totals
 * balances per customer and merges the totals in memory. Every failure comes back as a failed
 * Response rather than an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionListForExcel
{
    public class GetCustomerTransactionListForExcelRequestHandler
        : IRequestHandler<GetCustomerTransactionListForExcelRequest,
                          Response<GetCustomerTransactionListForExcelResponse>>
    {
        private AppDbContext _dbContext;
        private readonly Services.UserPermissionService _permission;

        public GetCustomerTransactionListForExcelRequestHandler(AppDbContext db, Services.UserPermissionService permission)
        {
            _dbContext = db;
            _permission = permission;
        }

        public async Task<Response<GetCustomerTransactionListForExcelResponse>> Handle(
            GetCustomerTransactionListForExcelRequest request,
            CancellationToken cancellationToken)
        {
            try
            {
                // Both the Cari and CariHareketGor permissions must be set; either one being false
                // stops the request before any query runs.
                if (_permission.UserPermissions.Cari == false)
                    throw new ForbiddenException();
                if (_permission.UserPermissions.CariHareketGor == false)
                    throw new ForbiddenException();

                // The left join keeps transactions whose CariID matches no customer, with z null,
                // so customer-based filters below must guard against null.
                var query = from c in _dbContext.CariHareketleri
                            join z in _dbContext.Cariler on c.CariID equals z.CariID into cariJoin
                            from z in cariJoin.DefaultIfEmpty()
                            where c.Silindi == false
                            select new { c, z };

                if (!string.IsNullOrWhiteSpace(request.CustomerName))
                {
                    // Lower-casing both sides makes the name match case-insensitive, and rows
                    // without a customer or name never match.
                    var search = request.CustomerName.ToLower();
                    query = query.Where(x => x.z != null && x.z.CariIsim != null && x.z.CariIsim.ToLower().Contains(search));
                }

                // A single ID bound becomes an exact match: CustomerID 5 alone gives 5 ≤ CariID ≤
                // 5. With CustomerID 3 and CustomerID2 8, the two blocks together give the range 3
                // to 8. Zero counts as not set.
                if (request.CustomerID != null && request.CustomerID != 0)
                {
                    query = query.Where(x => x.c.CariID >= request.CustomerID.Value);
                    if (request.CustomerID2 == null || request.CustomerID2 == 0)
                        query = query.Where(x => x.c.CariID <= request.CustomerID.Value);
                }

                // With only CustomerID2 8 set, this block mirrors the one above and gives 8 ≤
                // CariID ≤ 8.
                if (request.CustomerID2 != null && request.CustomerID2 != 0)
                {
                    query = query.Where(x => x.c.CariID <= request.CustomerID2.Value);
                    if (request.CustomerID == null || request.CustomerID == 0)
                        query = query.Where(x => x.c.CariID >= request.CustomerID2.Value);
                }

                if (request.StartDate != null)
                    query = query.Where(x => x.c.Tarih != null && x.c.Tarih >= request.StartDate.Value);

                if (request.EndDate != null)
                {
                    // The end date is widened to the last tick of its day, so transactions later
                    // on that day are still included whatever time the request carries.
                    var endOfDay = request.EndDate.Value.Date.AddDays(1).AddTicks(-1);
                    query = query.Where(x => x.c.Tarih != null && x.c.Tarih <= endOfDay);
                }

                // Only "Borc" and "Alacak" filter on BA; any other non-blank value applies no
                // filter.
                if (!string.IsNullOrWhiteSpace(request.BalanceType))
                {
                    if (request.BalanceType == "Borc")
                        query = query.Where(x => x.c.BA == "B");
                    else if (request.BalanceType == "Alacak")
                        query = query.Where(x => x.c.BA == "A");
                }

                // Group code filters read the joined customer, so transactions without a customer
                // are always dropped when one is set.
                if (request.GroupCode1ID != null && request.GroupCode1ID != 0)
                    query = query.Where(x => x.z != null && x.z.GrupKodu1ID == request.GroupCode1ID);

                if (request.GroupCode2ID != null && request.GroupCode2ID != 0)
                    query = query.Where(x => x.z != null && x.z.GrupKodu2ID == request.GroupCode2ID);

                if (request.GroupCode3ID != null && request.GroupCode3ID != 0)
                    query = query.Where(x => x.z != null && x.z.GrupKodu3ID == request.GroupCode3ID);

                // Anything other than "ASC" in any case, including null, sorts newest first; the
                // transaction ID tie-breaker keeps the order stable when entry dates are equal.
                query = string.Equals(request.isAscDsc, "ASC", StringComparison.OrdinalIgnoreCase)
                    ? query.OrderBy(x => x.c.KayitTarihi).ThenBy(x => x.c.CariHareketleriID)
                    : query.OrderByDescending(x => x.c.KayitTarihi).ThenByDescending(x => x.c.CariHareketleriID);

                var list = await query
                    .Select(x => new CustomerTransactionExcelItemDto
                    {
                        TransactionId = x.c.CariHareketleriID,
                        CustomerId = x.c.CariID,
                        Date = x.c.Tarih,
                        ReceiptNumber = x.c.FisNo,
                        CustomerName = x.z != null ? x.z.CariIsim : null,
                        CustomerCode = x.z != null ? x.z.CariKod : null,
                        Description = x.c.Aciklama,
                        Debit = x.c.Borc,
                        Credit = x.c.Alacak,
                        DebitCredit = x.c.BA,
                        TransactionType = x.c.HareketTipi
                    })
                    .ToListAsync(cancellationToken);

                // Balances ignore every request filter: for each customer, all non-deleted
                // transactions are summed as debit minus credit, with nulls counted as zero, so
                // debits of 100 and credits of 30 give 70.
                var balanceByCustomer = await _dbContext.CariHareketleri
                    .Where(c => c.Silindi == false && c.CariID != null)
                    .GroupBy(c => c.CariID)
                    .Select(g => new
                    {
                        CariID = g.Key,
                        Bakiye = g.Sum(c => (c.Borc ?? 0) - (c.Alacak ?? 0))
                    })
                    .ToListAsync(cancellationToken);

                // Keys are unique because of the GroupBy, so ToDictionary cannot hit a duplicate.
                var balanceMap = balanceByCustomer
                    .Where(b => b.CariID.HasValue)
                    .ToDictionary(b => b.CariID!.Value, b => b.Bakiye);

                foreach (var item in list)
                {
                    // Rows with no CustomerId, or a customer with no totals, get a balance of 0.
                    item.Balance = item.CustomerId.HasValue && balanceMap.TryGetValue(item.CustomerId.Value, out var b)
                        ? b
                        : 0m;
                }

                // TotalCount equals the number of rows returned, since no paging is applied.
                var result = new GetCustomerTransactionListForExcelResponse
                {
                    CustomerTransactionDto = list,
                    TotalCount = list.Count
                };
                return Response<GetCustomerTransactionListForExcelResponse>.SuccessResult(result);
            }
            catch (Exception ex)
            {
                // Any exception thrown above, including the permission ones, ends here and its
                // message is passed back in the failed Response.
                return Response<GetCustomerTransactionListForExcelResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
}
