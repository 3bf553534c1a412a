/*
 * Returns all branches of one company as BranchDto objects. The handler fetches the entities by
 * company code and maps each one field by field, from the entity's names to the English DTO names.
 * The validator requires a non-empty company code.
 */
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Application.Features.Company.Branch.Dtos;
using ZensaRo.Domain.Interfaces;
using FluentValidation;

namespace ZensaRo.Application.Features.Company.Branch.GetBranchList
{
    public record GetBranchListRequest(string CompanyCode)
        : IRequest<Response<List<BranchDto>>>;

    public class GetBranchListRequestHandler : IRequestHandler<GetBranchListRequest, Response<List<BranchDto>>>
    {
        private readonly IBranchRepository _branchRepository;

        public GetBranchListRequestHandler(IBranchRepository branchRepository)
        {
            _branchRepository = branchRepository;
        }

        public async Task<Response<List<BranchDto>>> Handle(GetBranchListRequest request, CancellationToken cancellationToken)
        {
            // No existence check on the company is made here, so whatever the repository returns
            // is passed on. An empty result gives an empty list, not an error.
            var list = await _branchRepository.GetByCompanyAsync(request.CompanyCode, cancellationToken);
            var model = list.Select(b => new BranchDto
            {
                SubelerID = b.SubelerID,
                IsActive = b.Aktif,
                SirketID = b.SirketID,
                BranchCode = b.SubeKodu,
                BranchName = b.SubeAdi,
                Manager = b.Yetkilisi,
                Address = b.Adres,
                City = b.Il,
                District = b.Ilce,
                Country = b.Ulke,
                Phone1 = b.Telefon1,
                Phone2 = b.Telefon2,
                Fax = b.Faks
            }).ToList();
            // ToList above runs the projection before wrapping, so the response holds a finished
            // list.
            return new Response<List<BranchDto>>(model);
        }
    }

    public class GetBranchListRequestValidator : AbstractValidator<GetBranchListRequest>
    {
        public GetBranchListRequestValidator()
        {
            RuleFor(r => r.CompanyCode)
                .NotEmpty()
                .WithMessage("Şirket kodu zorunludur.");
        }
    }
}
