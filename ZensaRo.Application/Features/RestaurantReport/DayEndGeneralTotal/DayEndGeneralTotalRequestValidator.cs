/*
 * Rejects a general-total request whose StartDate or EndDate is null, empty or whitespace. Date
 * format errors are reported by the handler's parse step, not here.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndGeneralTotal;

public class DayEndGeneralTotalRequestValidator : AbstractValidator<DayEndGeneralTotalRequest>
{
    public DayEndGeneralTotalRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required.");
    }
}
