/*
 * Answers the address-list request by filtering active, non-deleted customers by an optional
 * search term, counting the matches, then reading one page of address and tax fields. The count
 * and the page are two separate queries built on the same filter, so the totals and the rows
 * always share one predicate.
 */
using ZensaRo.Application.Features.PreAccounting.CustomerAddressList;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.PreAccounting.CustomerAddressList;

public class CustomerAddressListRequestHandler : IRequestHandler<CustomerAddressListRequest, Response<CustomerAddressListResponse>>
{
    AppDbContext dbContext;
    public CustomerAddressListRequestHandler(AppDbContext db) { dbContext = db; }

    public async Task<Response<CustomerAddressListResponse>> Handle(CustomerAddressListRequest request, CancellationToken cancellationToken)
    {
        // A search of "0" is treated like a blank one and turns the text filter off; otherwise the
        // trimmed term is matched as a substring of code, name, city or district.
        var searchTerm = request.Search == "0" || string.IsNullOrWhiteSpace(request.Search) 
            ? "" 
            : request.Search.Trim();

        // Page 0 and page 1 both mean the first page, and page size is floored at 1, so Page 3
        // with PageSize 10 skips 20 rows.
        int pageNumber = request.Page <= 1 ? 1 : request.Page;
        int pageIndex = pageNumber - 1;
        int pageSize = Math.Max(1, request.PageSize);

        var query = dbContext.Cariler
            .Where(c => c.Silindi != true && c.Durum == true &&
                (string.IsNullOrEmpty(searchTerm) ||
                (c.CariKod != null && c.CariKod.Contains(searchTerm)) ||
                (c.CariIsim != null && c.CariIsim.Contains(searchTerm)) ||
                (c.Il != null && c.Il.Contains(searchTerm)) ||
                (c.Ilce != null && c.Ilce.Contains(searchTerm))));

        var totalCount = await query.CountAsync(cancellationToken);
        // Example: 25 matches at size 10 give 3 pages, while no matches give 0 pages rather than
        // 1.
        var totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling(totalCount / (double)pageSize);

        List<CustomerAddressListItemDto> data;

        data = await query
            .OrderBy(c => c.CariKod)
            .Select(c => new CustomerAddressListItemDto
            {
                CustomerCode = c.CariKod,
                CustomerName = c.CariIsim,
                Address = c.Adres,
                City = c.Il,
                District = c.Ilce,
                Country = c.Ulke,
                TaxOffice = c.VergiDairesi,
                TaxNumber = c.VergiNumarasi,
                NationalId = c.TCKimlikNo,
                PostalCode = c.PostaKodu
            })
            .Skip(pageIndex * pageSize)
            .Take(pageSize)
            .ToListAsync(cancellationToken);

        return Response<CustomerAddressListResponse>.SuccessResult(new CustomerAddressListResponse
        {
            Data = data,
            TotalCount = totalCount,
            TotalPages = totalPages,
            PageNumber = pageNumber,
            PageSize = pageSize
        });
    }
}
