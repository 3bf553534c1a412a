/*
 * Requires both date strings to be non-empty; whether they parse as dates is checked only in the
 * handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.DiscountTotal
{
    public class DiscountTotalRequestValidator : AbstractValidator<DiscountTotalRequest>
    {
        public DiscountTotalRequestValidator()
        {
            RuleFor(x => x.StartDate).NotEmpty();
            RuleFor(x => x.EndDate).NotEmpty();
        }
    }
}
