/*
 * FluentValidation validator for the list request; its constructor registers no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Currency.GetCurrency;

public class GetCurrencyRequestValidator : AbstractValidator<GetCurrencyRequest>
{
    public GetCurrencyRequestValidator()
    {
    }
}
