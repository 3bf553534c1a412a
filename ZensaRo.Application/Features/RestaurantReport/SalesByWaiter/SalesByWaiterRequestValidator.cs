/*
 * Declares the request rules: both dates must be non-empty, and any supplied time must parse as a
 * TimeSpan.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByWaiter
{
    public class SalesByWaiterRequestValidator : AbstractValidator<SalesByWaiterRequest>
    {
        public SalesByWaiterRequestValidator()
        {
            RuleFor(x => x.StartDate)
                .NotEmpty()
                .WithMessage("StartDate is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty()
                .WithMessage("EndDate is required.");

            // Blank times skip the rule entirely, matching the handler, where a blank time means
            // no time filter.
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                RuleFor(x => x.StartTime)
                    .Must(BeValidTime)
                    .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
            });

            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime)
                    .Must(BeValidTime)
                    .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
            });
        }

        /// <summary>
        /// Uses the same trim and TimeSpan.TryParse as the handler's NormalizeTime, so a time
        /// accepted here is also accepted there; date formats are checked only in the handler.
        /// </summary>
        private static bool BeValidTime(string? time)
        {
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
