/*
 * Declares no rules, so FluentValidation accepts every DeleteBankBranchRequest whatever its ID.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.DeleteBankBranch
{
    public class DeleteBankBranchRequestValidator : AbstractValidator<DeleteBankBranchRequest>
    {
        public DeleteBankBranchRequestValidator()
        {
        }
    }
}
