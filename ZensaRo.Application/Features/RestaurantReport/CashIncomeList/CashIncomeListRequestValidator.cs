/*
 * Rejects a request whose StartDate or EndDate is null, empty or whitespace; the date format and
 * the optional time fields are not checked here.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.CashIncomeList;

public class CashIncomeListRequestValidator : AbstractValidator<CashIncomeListRequest>
{
    public CashIncomeListRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");
    }
}
