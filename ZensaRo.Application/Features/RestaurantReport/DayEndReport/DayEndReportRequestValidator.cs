/*
 * Checks a DayEndReportRequest before it is handled. Both dates must be non-empty, and each time
 * is checked only when it has text, so a missing or blank time passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndReport
{
    public class DayEndReportRequestValidator : AbstractValidator<DayEndReportRequest>
    {
        public DayEndReportRequestValidator()
        {
            RuleFor(x => x.StartDate)
                .NotEmpty()
                .WithMessage("StartDate is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty()
                .WithMessage("EndDate is required.");
            // A blank StartTime skips this rule entirely, so the Must check only sees non-blank
            // text.
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                RuleFor(x => x.StartTime)
                    .Must(BeValidTime)
                    .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00).");
            });

            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime)
                    .Must(BeValidTime)
                    .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59).");
            });
        }

        private static bool BeValidTime(string time)
        {
            // The value is trimmed before TimeSpan.TryParse, so " 08:00 " passes as eight hours.
            // The blank test repeats the When guard, so the method gives the right answer even
            // when called on its own.
            return !string.IsNullOrWhiteSpace(time) && System.TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
