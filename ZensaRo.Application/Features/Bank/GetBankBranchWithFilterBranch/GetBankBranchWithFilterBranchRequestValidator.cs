/*
 * Rules for the filtered-branch request; the constructor registers none, so any bank ID and branch
 * code pass.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankBranchWithFilterBranch
{
    public class GetBankBranchWithFilterBranchRequestValidator : AbstractValidator<GetBankBranchWithFilterBranchRequest>
    {

        public GetBankBranchWithFilterBranchRequestValidator()
        {
        }
    }
}
