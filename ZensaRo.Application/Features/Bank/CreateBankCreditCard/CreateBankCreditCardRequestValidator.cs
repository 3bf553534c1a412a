/*
 * Declares no rules, so every credit card request passes FluentValidation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Bank.CreateBankCreditCard;
public class CreateBankCreditCardRequestValidator : AbstractValidator<CreateBankCreditCardRequest>
{
    public CreateBankCreditCardRequestValidator()
    {

    }
}
