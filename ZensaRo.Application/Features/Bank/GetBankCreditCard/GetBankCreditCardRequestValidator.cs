/*
 * Rules for the credit-card request; none are registered, so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.GetBankCreditCard
{
    public class GetBankCreditCardRequestValidator : AbstractValidator<GetBankCreditCardRequest>
    {

        public GetBankCreditCardRequestValidator()
        {
        }
    }
}
