/*
 * Only checks that Date is non-empty. The handler checks its format and fails with its own
 * message.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.HourlySalesAnalysis;

public class HourlySalesAnalysisRequestValidator : AbstractValidator<HourlySalesAnalysisRequest>
{
    public HourlySalesAnalysisRequestValidator()
    {
        RuleFor(x => x.Date)
            .NotEmpty().WithMessage("Date is required.");
    }
}
