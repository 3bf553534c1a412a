/*
 * Checks a manager summary request before it is handled: both dates must be non-blank, and a start
 * or end time must parse as a TimeSpan such as 08:00 or 08:00:00, but only when one is supplied.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.ManagerScreenSummary;

public class ManagerScreenSummaryRequestValidator : AbstractValidator<ManagerScreenSummaryRequest>
{
    public ManagerScreenSummaryRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required (e.g. 01.01.2026).");
        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required (e.g. 01.01.2026).");

        // A blank or missing time skips this rule, so leaving a time out is allowed.
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(BeValidTime)
                .WithMessage("Start time must be valid (e.g. 08:00 or 08:00:00).");
        });
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime)
                .WithMessage("End time must be valid (e.g. 18:00 or 18:00:00).");
        });
    }

    /// <summary>
    /// Parses with the current culture; the blank check repeats the When guard, so the method gives
    /// the right answer even when called on its own.
    /// </summary>
    private static bool BeValidTime(string? time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
