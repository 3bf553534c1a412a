/*
 * Requires a non-blank AdisyonNo; MasaID has no rule, so 0 passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.CheckDetails;

public class CheckDetailsRequestValidator : AbstractValidator<CheckDetailsRequest>
{
    public CheckDetailsRequestValidator()
    {
        RuleFor(x => x.AdisyonNo)
            .NotEmpty().WithMessage("AdisyonNo is required.");
    }
}
