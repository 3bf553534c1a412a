/*
 * Lists every company of the Flap Sirket table, ordered by name.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Features.Company.Dtos;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.Company.GetCompanyList
{
    /// <summary>
    /// Takes no parameters: the whole table is read in one query, with no paging and no Aktif
    /// filter.
    /// </summary>
    public record GetCompanyListRequest : IRequest<Response<List<CompanyDto>>>;

    public class GetCompanyListRequestHandler(FlapDbContext dbContext) : IRequestHandler<GetCompanyListRequest, Response<List<CompanyDto>>>
    {
        public async Task<Response<List<CompanyDto>>> Handle(GetCompanyListRequest request, CancellationToken cancellationToken)
        {
            // The database sorts on SirketAdi before the FromEntity projection, so the rows arrive
            // already ordered by company name.
            var list = await dbContext.Sirket
                .OrderBy(s => s.SirketAdi)
                .Select(CompanyDto.FromEntity)
                .ToListAsync(cancellationToken);
            return new Response<List<CompanyDto>>(list);
        }
    }
}
