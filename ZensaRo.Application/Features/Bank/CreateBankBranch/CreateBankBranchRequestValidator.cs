/*
 * FluentValidation validator for CreateBankBranchRequest; its constructor defines no rules, so
 * validation always succeeds.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.CreateBankBranch
{
    public class CreateBankBranchRequestValidator : FluentValidation.AbstractValidator<CreateBankBranchRequest>
    {
        public CreateBankBranchRequestValidator()
        {

        }
    }
}
