/*
 * Soft-deletes a company by ID: its Sirket row is kept with Aktif set to false, and the company's
 * own database is left in place. A missing company throws CompanyNotFoundException. The validator
 * requires a positive ID.
 */
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;

namespace ZensaRo.Application.Features.Company.DeleteCompany
{
    public record DeleteCompanyRequest(int Id) : IRequest<Response<DeleteCompanyResponse>>;

    public class DeleteCompanyResponse
    {
        public bool Deleted { get; set; }
    }

    public class DeleteCompanyRequestHandler(FlapDbContext dbContext) : IRequestHandler<DeleteCompanyRequest, Response<DeleteCompanyResponse>>
    {
        public async Task<Response<DeleteCompanyResponse>> Handle(DeleteCompanyRequest request, CancellationToken cancellationToken)
        {
            var company = await dbContext.Sirket.FirstOrDefaultAsync(s => s.ID == request.Id, cancellationToken);
            if (company == null)
                throw new CompanyNotFoundException("Şirket bulunamadı.");

            company.Aktif = false;
            await dbContext.SaveChangesAsync(cancellationToken);
            return new Response<DeleteCompanyResponse>(new DeleteCompanyResponse { Deleted = true });
        }
    }

    public class DeleteCompanyRequestValidator : AbstractValidator<DeleteCompanyRequest>
    {
        public DeleteCompanyRequestValidator()
        {
            RuleFor(r => r.Id).GreaterThan(0).WithMessage("Geçerli bir şirket seçilmelidir.");
        }
    }
}
