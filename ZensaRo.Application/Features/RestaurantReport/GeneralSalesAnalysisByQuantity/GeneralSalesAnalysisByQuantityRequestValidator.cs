/*
 * Checks a sales-analysis-by-quantity request before it is handled. Both dates must be present. A
 * start or end time is checked only when it holds non-blank text, so an omitted time always
 * passes.
 */
using FluentValidation;
using System;

namespace ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByQuantity
{
    /// <summary>
    /// GeneralSalesAnalysisByQuantityRequest için validation kuralları
    /// </summary>
    public class GeneralSalesAnalysisByQuantityRequestValidator : AbstractValidator<GeneralSalesAnalysisByQuantityRequest>
    {
        public GeneralSalesAnalysisByQuantityRequestValidator()
        {
            // NotEmpty rejects null, empty or whitespace strings, but the dates are never parsed
            // here, so any non-blank text passes.
            RuleFor(x => x.StartDate)
                .NotEmpty().WithMessage("StartDate is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty().WithMessage("EndDate is required.");

            // Saat parametreleri opsiyonel; girilmişse geçerli olsun
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                RuleFor(x => x.StartTime)
                    .Must(BeValidTime).WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
            });

            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime)
                    .Must(BeValidTime).WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
            });
        }

        /// <summary>
        /// Trims the input and accepts it if TimeSpan parsing succeeds with the invariant culture
        /// or, failing that, the current culture; for example "08:00" and "08:00:00" both pass.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return false;

            // Önce InvariantCulture, ardından geçerli kültür ile TimeSpan.TryParse uygula
            return TimeSpan.TryParse(time.Trim(), System.Globalization.CultureInfo.InvariantCulture, out _) ||
                   TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
