/*
 * Checks a returns report request: both date strings must be non-empty, and each time string must
 * parse as a TimeSpan when it is given, while a blank time skips its rule.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.Returns;

public class ReturnsRequestValidator : AbstractValidator<ReturnsRequest>
{
    public ReturnsRequestValidator()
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
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime).WithMessage("End time must be valid (e.g. 23:59:59).");
        });
    }

    /// <summary>
    /// The value is trimmed before parsing, so " 08:30 " passes; the When guards already skip blank
    /// times.
    /// </summary>
    private static bool BeValidTime(string time) =>
        !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
}
