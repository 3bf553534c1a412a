/*
 * Rejects sales-by-amount report requests that lack a start or end date. Optional start and end
 * times are checked only when they hold non-blank text, so a null or blank time passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByAmount;

public class GeneralSalesAnalysisByAmountRequestValidator : AbstractValidator<GeneralSalesAnalysisByAmountRequest>
{
    public GeneralSalesAnalysisByAmountRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");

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
    /// Accepts a time that parses under invariant culture or, failing that, under the current
    /// culture, so both "08:00" and "08:00:00" pass.
    /// </summary>
    private static bool BeValidTime(string time) =>
        !string.IsNullOrWhiteSpace(time) &&
        (TimeSpan.TryParse(time.Trim(), System.Globalization.CultureInfo.InvariantCulture, out _) ||
         TimeSpan.TryParse(time.Trim(), out _));
}
