/*
 * Rules for the daily sales chart request. Both dates must be non-empty, and any supplied time
 * must parse as a TimeSpan. Date formats are not checked here; the handler rejects bad ones.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DailySalesChart
{
    public class DailySalesChartRequestValidator
        : AbstractValidator<DailySalesChartRequest>
    {
        public DailySalesChartRequestValidator()
        {
            RuleFor(x => x.StartDate)
                .NotEmpty()
                .WithMessage("StartDate is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty()
                .WithMessage("EndDate is required.");

            // Blank times skip the rule entirely, which keeps both times optional.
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
        /// Trims before parsing, so " 08:00 " passes, and both 08:00 and 08:00:00 are accepted.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            return !string.IsNullOrWhiteSpace(time) &&
                   TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
