/*
 * FluentValidation validator for the delete request; its constructor registers no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Currency.DeleteCurrency;

public class DeleteCurrencyRequestValidator : AbstractValidator<DeleteCurrencyRequest>
{
    public DeleteCurrencyRequestValidator()
    {
    }
}
