/*
 * Requires StartDate and EndDate to be non-blank and checks that any given StartTime or EndTime
 * parses as a TimeSpan, as the handler does. Date formats are not checked here; the handler
 * reports them when it parses.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.ManagerScreenSummary;

/// <summary>
/// Validator for <see cref="ManagerScreenSummaryRequest"/>.
/// </summary>
public class ManagerScreenSummaryRequestValidator : AbstractValidator<ManagerScreenSummaryRequest>
{
    /// <summary>
    /// Initializes validation rules.
    /// </summary>
    public ManagerScreenSummaryRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required (e.g. 01.01.2026).");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required (e.g. 01.01.2026).");

        // A blank or null time skips the rule and stays optional, matching the handler, which
        // treats a blank time as absent.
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
    /// Only reached for non-blank input, so the blank check cannot fail here; "08:00" and
    /// "08:00:00" both pass, while "25:00" fails.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
