/*
 * FluentValidation validator for CreateBankAccountRequest; its constructor defines no rules, so
 * validation always succeeds.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.CreateBankAccount
{
    public class CreateBankAccountRequestValidator : FluentValidation.AbstractValidator<CreateBankAccountRequest>
    {
        public CreateBankAccountRequestValidator()
        {

        }
    }
}
