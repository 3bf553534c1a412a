/*
 * Returns one company of the Flap Sirket table by ID; a missing company throws
 * CompanyNotFoundException. The validator requires a positive ID.
 */
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Company.Dtos;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.Company.GetCompany
{
    /// <summary>
    /// Id is the Sirket.ID to read; the validator below rejects zero and negative values.
    /// </summary>
    public record GetCompanyRequest(int Id) : IRequest<Response<CompanyDto>>;

    public class GetCompanyRequestHandler(FlapDbContext dbContext) : IRequestHandler<GetCompanyRequest, Response<CompanyDto>>
    {
        public async Task<Response<CompanyDto>> Handle(GetCompanyRequest request, CancellationToken cancellationToken)
        {
            // Filters and projects in one query, so only the DTO columns are read. There is no
            // Aktif filter, so a soft-deleted company is still found.
            var company = await dbContext.Sirket
                .Where(s => s.ID == request.Id)
                .Select(CompanyDto.FromEntity)
                .FirstOrDefaultAsync(cancellationToken);
            // A null result means no row has this ID; throwing here keeps an empty DTO from being
            // returned as a normal answer.
            if (company is null)
                throw new CompanyNotFoundException("Şirket bulunamadı.");
            return new Response<CompanyDto>(company);
        }
    }

    public class GetCompanyRequestValidator : AbstractValidator<GetCompanyRequest>
    {
        public GetCompanyRequestValidator()
        {
            RuleFor(r => r.Id).GreaterThan(0).WithMessage("Geçerli bir şirket seçilmelidir.");
        }
    }
}
