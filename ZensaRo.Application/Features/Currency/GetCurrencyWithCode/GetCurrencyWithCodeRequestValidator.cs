/*
 * FluentValidation validator for the lookup-by-code request; its constructor registers no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Currency.GetCurrencyWithCode;

public class GetCurrencyWithCodeRequestValidator : AbstractValidator<GetCurrencyWithCodeRequest>
{
    public GetCurrencyWithCodeRequestValidator()
    {
    }
}
