/*
 * Validates a complimentary-items totals request with the same rules as the detail report. Both
 * dates are required, and a time is checked only when it is not blank, so omitted times pass.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItemsTotal;

public class ComplimentaryItemsTotalRequestValidator : AbstractValidator<ComplimentaryItemsTotalRequest>
{
    public ComplimentaryItemsTotalRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");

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
    /// Trims, then uses TimeSpan.TryParse, which accepts both "08:00" and "08:00:00". Blank input
    /// returns false, but the When guards keep blank values from reaching this method.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        if (string.IsNullOrWhiteSpace(time))
            return false;
        return TimeSpan.TryParse(time.Trim(), out _);
    }
}
