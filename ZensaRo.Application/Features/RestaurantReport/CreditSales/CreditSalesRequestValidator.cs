/*
 * Validates credit sales requests. StartDate and EndDate must be non-empty, and StartTime and
 * EndTime are checked only when they contain text. Date formats are not checked here; the handler
 * rejects those.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.CreditSales
{
    public class CreditSalesRequestValidator : AbstractValidator<CreditSalesRequest>
    {
        public CreditSalesRequestValidator()
        {
            RuleFor(x => x.StartDate)
                .NotEmpty()
                .WithMessage("StartDate is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty()
                .WithMessage("EndDate is required.");

            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                RuleFor(x => x.StartTime!)
                    .Must(BeValidTime)
                    .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
            });

            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime!)
                    .Must(BeValidTime)
                    .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
            });
        }

        /// <summary>
        /// Trims and parses with TimeSpan.TryParse, so 08:00 and 23:59:59 pass. The blank check
        /// repeats the When guard.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
