/*
 * Rejects a branch request whose company code is empty, or whose branch name is empty or longer
 * than 250 characters.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Company.Branch.CreateBranch;

public class CreateBranchRequestValidator : AbstractValidator<CreateBranchRequest>
{
    public CreateBranchRequestValidator()
    {
        RuleFor(r => r.CompanyCode).NotEmpty().WithMessage("Şirket kodu zorunludur.");
        RuleFor(r => r.SubeAdi).NotEmpty().WithMessage("Şube adı girmek zorunludur.").MaximumLength(250);
    }
}
