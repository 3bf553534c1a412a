/*
 * Checks the paging input for the top-creditors list: Page may be 0 or more, and PageSize must be
 * between 1 and 1000.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Customer.TopCreditorsList;

public class TopCreditorsListRequestValidator : AbstractValidator<TopCreditorsListRequest>
{
    public TopCreditorsListRequestValidator()
    {
        RuleFor(x => x.Page)
            .GreaterThanOrEqualTo(0);

        // A PageSize of 0 or 1001 fails; 1 and 1000 both pass.
        RuleFor(x => x.PageSize)
            .GreaterThan(0)
            .LessThanOrEqualTo(1000);
    }
}
