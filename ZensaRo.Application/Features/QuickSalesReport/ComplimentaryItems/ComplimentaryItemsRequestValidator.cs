/*
 * Validates a complimentary-items report request: both dates must be present, and each time, when
 * supplied, must parse as a TimeSpan. A blank or missing time skips its rule entirely.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.ComplimentaryItems;

public class ComplimentaryItemsRequestValidator : AbstractValidator<ComplimentaryItemsRequest>
{
    public ComplimentaryItemsRequestValidator()
    {
        // Only presence is checked; the date text is not parsed by these rules.
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required (e.g. 01.01.2026).");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required (e.g. 01.01.2026).");

        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(BeValidTime)
                .WithMessage("Start time must be valid (e.g. 00:00:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime)
                .WithMessage("End time must be valid (e.g. 23:59:59).");
        });
    }

    /// <summary>
    /// The whitespace check repeats the When guard so the method works on its own. Surrounding
    /// spaces are trimmed first, so " 08:30:00 " passes.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
