/*
 * Checks that both report dates are present and that any paging values that are given stay in
 * range.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.CaseTransactionReport
{
    public class CaseTransactionReportRequestValidator : AbstractValidator<CaseTransactionReportRequest>
    {
        public CaseTransactionReportRequestValidator()
        {
            RuleFor(x => x.StartDate).NotEmpty();
            RuleFor(x => x.EndDate).NotEmpty();
            // Each paging rule runs only when its value is present, so leaving both out is valid
            // and returns the unpaged report.
            When(x => x.PageNumber.HasValue, () =>
            {
                RuleFor(x => x.PageNumber!.Value).GreaterThanOrEqualTo(1)
                    .WithMessage("PageNumber must be at least 1.");
            });
            When(x => x.PageSize.HasValue, () =>
            {
                // The 500 cap bounds how many rows a single page can load.
                RuleFor(x => x.PageSize!.Value).InclusiveBetween(1, 500)
                    .WithMessage("PageSize must be between 1 and 500.");
            });
        }
    }
}
