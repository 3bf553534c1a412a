/*
 * Handles a branch update for one company. The handler first loads the stored branch, then checks
 * that the new branch code is not taken, and only then writes a rebuilt entity through the
 * repository. Both failures are thrown as exceptions instead of being returned in the response, so
 * a caller gets a Response only on success, with Updated set to true. The validator below holds
 * the input rules for the same request.
 */
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Exceptions;
using FluentValidation;

namespace ZensaRo.Application.Features.Company.Branch.UpdateBranch
{
    /// <summary>
    /// Aktif is nullable so a caller can leave the active flag unchanged; every other field is
    /// written exactly as given.
    /// </summary>
    public record UpdateBranchRequest(string CompanyCode, int SubelerID, int SubeKodu, string SubeAdi, string Yetkilisi, string Adres, string Il, string Ilce, string Ulke, string Telefon1, string Telefon2, string Faks, bool? Aktif)
        : IRequest<Response<UpdateBranchResponse>>;

    public class UpdateBranchRequestHandler : IRequestHandler<UpdateBranchRequest, Response<UpdateBranchResponse>>
    {
        private readonly IBranchRepository _branchRepository;

        public UpdateBranchRequestHandler(IBranchRepository branchRepository)
        {
            _branchRepository = branchRepository;
        }

        public async Task<Response<UpdateBranchResponse>> Handle(UpdateBranchRequest request, CancellationToken cancellationToken)
        {
            var existing = await _branchRepository.GetAsync(request.CompanyCode, request.SubelerID, cancellationToken);
            if (existing is null)
            {
                throw new Exceptions.BranchNotFoundException("Şube bulunamadı.");
            }

            // This runs after the existence check, so a missing branch is reported as not found
            // even if its code would also clash. The branch's own ID is passed along with the new
            // code.
            var codeExists = await _branchRepository.CodeExistsAsync(request.CompanyCode, request.SubeKodu, request.SubelerID, cancellationToken);
            if (codeExists)
            {
                throw new Exceptions.BranchAlreadyExistsException("Şube kodu daha önce kaydedilmiş.");
            }

            // Only SirketID, and Aktif when the request leaves it null, come from the stored row.
            // For example, Aktif null with a stored true writes true, while Aktif false writes
            // false.
            var entity = new Domain.Entities.Flap.Sube
            {
                SubelerID = request.SubelerID,
                Aktif = request.Aktif ?? existing.Aktif,
                SirketID = existing.SirketID,
                SubeKodu = request.SubeKodu,
                SubeAdi = request.SubeAdi,
                Yetkilisi = request.Yetkilisi,
                Adres = request.Adres,
                Il = request.Il,
                Ilce = request.Ilce,
                Ulke = request.Ulke,
                Telefon1 = request.Telefon1,
                Telefon2 = request.Telefon2,
                Faks = request.Faks
            };

            await _branchRepository.UpdateAsync(request.CompanyCode, entity, cancellationToken);
            return new Response<UpdateBranchResponse>(new UpdateBranchResponse { Updated = true });
        }
    }

    public class UpdateBranchRequestValidator : AbstractValidator<UpdateBranchRequest>
    {
        public UpdateBranchRequestValidator()
        {
            RuleFor(r => r.CompanyCode)
                .NotEmpty()
                .WithMessage("Şirket kodu zorunludur.");

            RuleFor(r => r.SubelerID)
                .GreaterThan(0)
                .WithMessage("Geçerli bir şube seçilmelidir.");

            RuleFor(r => r.SubeAdi)
                .NotEmpty()
                .WithMessage("Şube adı girmek zorunludur.")
                .MaximumLength(250);
        }
    }
}
