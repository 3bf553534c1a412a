/*
 * Declares no rules, so FluentValidation accepts any DeleteBankCreditCardRequest, whatever its ID
 * holds.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.DeleteBankCreditCard
{
    public class DeleteBankCreditCardRequestValidator : AbstractValidator<DeleteBankCreditCardRequest>
    {
        public DeleteBankCreditCardRequestValidator()
        {
        }
    }
}
