/*
 * Checks that both dates are non-empty and checks each time only when it is not blank. The date
 * format itself is checked later by the handler's parsing.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.DomesticSalesTotal
{
    public class DomesticSalesTotalRequestValidator : AbstractValidator<DomesticSalesTotalRequest>
    {
        public DomesticSalesTotalRequestValidator()
        {
            RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required (e.g. 01.01.2026).");
            RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required (e.g. 01.01.2026).");
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                RuleFor(x => x.StartTime).Must(BeValidTime).WithMessage("Start time must be valid (e.g. 00:00:00).");
            });
            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime).Must(BeValidTime).WithMessage("End time must be valid (e.g. 23:59:59).");
            });
        }

        private static bool BeValidTime(string? time)
        {
            // Uses TimeSpan.TryParse alone, without the handler's extra clock formats, and trims
            // first just as the handler does.
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
