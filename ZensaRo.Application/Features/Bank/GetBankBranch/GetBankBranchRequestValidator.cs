/*
 * Rules for the branch-list request; the constructor adds none, so all requests pass.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankBranch
{
    public class GetBankBranchRequestValidator : AbstractValidator<GetBankBranchRequest>
    {

        public GetBankBranchRequestValidator()
        {
        }
    }
}
