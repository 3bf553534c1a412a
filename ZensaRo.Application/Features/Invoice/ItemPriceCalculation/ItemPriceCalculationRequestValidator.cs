/*
 * Defines no rules, so every ItemPriceCalculationRequest passes this validator.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.ItemPriceCalculation
{
    public class ItemPriceCalculationRequestValidator : AbstractValidator<ItemPriceCalculationRequest>
    {
        public ItemPriceCalculationRequestValidator()
        {

        }
    }
}
