/*
 * Deletes one branch of a company. The handler confirms through the repository that the branch
 * exists, throws a not-found exception if it does not, and otherwise asks the repository to delete
 * it by company code and ID. The validator requires a company code and a positive branch ID.
 */
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Exceptions;
using FluentValidation;

namespace ZensaRo.Application.Features.Company.Branch.DeleteBranch
{
    public record DeleteBranchRequest(string CompanyCode, int SubelerID) : IRequest<Response<DeleteBranchResponse>>;

    public class DeleteBranchRequestHandler : IRequestHandler<DeleteBranchRequest, Response<DeleteBranchResponse>>
    {
        private readonly IBranchRepository _branchRepository;

        public DeleteBranchRequestHandler(IBranchRepository branchRepository)
        {
            _branchRepository = branchRepository;
        }

        public async Task<Response<DeleteBranchResponse>> Handle(DeleteBranchRequest request, CancellationToken cancellationToken)
        {
            var existing = await _branchRepository.GetAsync(request.CompanyCode, request.SubelerID, cancellationToken);
            if (existing is null)
            {
                throw new Exceptions.BranchNotFoundException("Şube bulunamadı.");
            }

            // The lookup above is a separate call, so the delete runs only for a branch found just
            // before. Reaching the return means no exception was thrown, which is why Deleted is
            // always true.
            await _branchRepository.DeleteAsync(request.CompanyCode, request.SubelerID, cancellationToken);
            return new Response<DeleteBranchResponse>(new DeleteBranchResponse { Deleted = true });
        }
    }

    public class DeleteBranchRequestValidator : AbstractValidator<DeleteBranchRequest>
    {
        public DeleteBranchRequestValidator()
        {
            RuleFor(r => r.CompanyCode)
                .NotEmpty()
                .WithMessage("Şirket kodu zorunludur.");

            RuleFor(r => r.SubelerID)
                .GreaterThan(0)
                .WithMessage("Geçerli bir şube seçilmelidir.");
        }
    }
}
