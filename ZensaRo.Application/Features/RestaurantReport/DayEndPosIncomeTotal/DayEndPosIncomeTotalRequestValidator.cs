/*
 * Validates a POS income request: both dates must be present, but their format is left to the
 * handler, which fails the Response when a date does not parse; each time is checked only when it
 * is non-blank.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndPosIncomeTotal;

public class DayEndPosIncomeTotalRequestValidator : AbstractValidator<DayEndPosIncomeTotalRequest>
{
    public DayEndPosIncomeTotalRequestValidator()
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
    /// The blank check repeats the When guard, so it never decides here; TryParse uses the current
    /// culture.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        if (string.IsNullOrWhiteSpace(time))
            return false;

        return TimeSpan.TryParse(time.Trim(), out _);
    }
}
