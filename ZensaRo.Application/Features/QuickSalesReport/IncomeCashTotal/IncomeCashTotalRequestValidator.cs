/*
 * Validates an income cash total request. Both dates must be non-empty, but their format is not
 * checked here. Each time field is checked only when it holds non-whitespace text, so an omitted
 * time passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.IncomeCashTotal
{
    public class IncomeCashTotalRequestValidator : AbstractValidator<IncomeCashTotalRequest>
    {
        public IncomeCashTotalRequestValidator()
        {
            RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required (e.g. 01.01.2026).");
            RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required (e.g. 01.01.2026).");
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                RuleFor(x => x.StartTime!)
                    .Must(BeValidTime)
                    .WithMessage("Start time must be valid (e.g. 00:00:00).");
            });
            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime!)
                    .Must(BeValidTime)
                    .WithMessage("End time must be valid (e.g. 23:59:59).");
            });
        }

        private static bool BeValidTime(string time)
        {
            // The text is trimmed first, so " 08:30 " passes, and a bare integer such as "8" also
            // parses, as eight days.
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
