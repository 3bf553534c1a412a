/*
 * Checks a cancellations request: both dates must be non-empty, and each optional time must parse
 * when given. Date format is checked later, by the handler's parsing.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.Cancellations;

/// <summary>
/// Validator for Cancellations report request. Rules for dates and optional times.
/// </summary>
public class CancellationsRequestValidator : AbstractValidator<CancellationsRequest>
{
    public CancellationsRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required (e.g. 01.01.2026).");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required (e.g. 01.01.2026).");

        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(BeValidTime).WithMessage("Start time must be valid (e.g. 00:00:00).");
        });

        // A blank EndTime skips this rule, and the handler then uses 23:59:59.
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime).WithMessage("End time must be valid (e.g. 23:59:59).");
        });
    }

    /// <summary>
    /// Trims, then requires TimeSpan.TryParse to succeed. "23:59:59" passes and "x" fails.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
