/*
 * Requires StartDate and EndDate on a cash-total request to be present and not whitespace.
 * Checking that they parse is left to the handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndCashTotal;

public class DayEndCashTotalRequestValidator : AbstractValidator<DayEndCashTotalRequest>
{
    public DayEndCashTotalRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required.");
    }
}
