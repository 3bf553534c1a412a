/*
 * Checks a cash register summary request before it is handled: both dates must be non-empty, and
 * each time is checked only when it has text. Dates are checked for presence only, not format.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.CashRegisterSummary;

/// <summary>
/// Validator for CashRegisterSummary report request. Rules for dates and optional times.
/// </summary>
public class CashRegisterSummaryRequestValidator : AbstractValidator<CashRegisterSummaryRequest>
{
    public CashRegisterSummaryRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required (e.g. 01.01.2026).");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required (e.g. 01.01.2026).");

        // A null or blank StartTime skips this rule entirely, so leaving out the time is allowed.
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(BeValidTime).WithMessage("Start time must be valid (e.g. 00:00:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime).WithMessage("End time must be valid (e.g. 23:59:59).");
        });
    }

    /// <summary>
    /// Trims the text, then requires TimeSpan.TryParse to succeed. "08:30" passes and "abc" fails.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
