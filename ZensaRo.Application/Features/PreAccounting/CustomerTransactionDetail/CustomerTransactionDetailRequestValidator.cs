/*
 * Checks paging and date-filter input for a customer transaction detail request. Page must be zero
 * or more and PageSize must be between 1 and 1000. The two dates are only checked when at least
 * one of them is given.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.CustomerTransactionDetail
{
    public class CustomerTransactionDetailRequestValidator : AbstractValidator<CustomerTransactionDetailRequest>
    {
        public CustomerTransactionDetailRequestValidator()
        {
            RuleFor(x => x.Page)
                .GreaterThanOrEqualTo(0);

            RuleFor(x => x.PageSize)
                .GreaterThan(0)
                .LessThanOrEqualTo(1000);

            // If only one date is filled, for example StartDate set and EndDate blank, this block
            // runs and the blank one fails NotEmpty with the shared message. If both are blank,
            // the date rules are skipped entirely.
            When(x => !string.IsNullOrWhiteSpace(x.StartDate) || !string.IsNullOrWhiteSpace(x.EndDate), () =>
            {
                RuleFor(x => x.StartDate)
                    .NotEmpty()
                    .WithMessage("Tarih filtresi için StartDate ve EndDate birlikte verilmelidir.");

                RuleFor(x => x.EndDate)
                    .NotEmpty()
                    .WithMessage("Tarih filtresi için StartDate ve EndDate birlikte verilmelidir.");
            });
        }
    }
}
