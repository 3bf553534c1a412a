/*
 * FluentValidation validator for the save request; its constructor registers no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Currency.CreateCurrency;

public class CreateCurrencyRequestValidator : AbstractValidator<CreateCurrencyRequest>
{
    public CreateCurrencyRequestValidator()
    {
    }
}
