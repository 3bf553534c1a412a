/*
 * Rejects paging values that are given but fall outside the ranges the list handler uses:
 * PageNumber below 1, or PageSize outside 1 to 500. A null value skips its rule.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.CustomerListForReport
{
    public class CustomerListForReportRequestValidator : AbstractValidator<CustomerListForReportRequest>
    {
        public CustomerListForReportRequestValidator()
        {
            When(x => x.PageNumber.HasValue, () =>
            {
                // The .Value access is only reached under the HasValue condition, so it cannot
                // throw here.
                RuleFor(x => x.PageNumber!.Value)
                    .GreaterThanOrEqualTo(1).WithMessage("PageNumber en az 1 olmalıdır.");
            });

            When(x => x.PageSize.HasValue, () =>
            {
                RuleFor(x => x.PageSize!.Value)
                    .InclusiveBetween(1, 500).WithMessage("PageSize 1-500 arasında olmalıdır.");
            });
        }
    }
}
