/*
 * Checks an IncomeExpenseBalanceRequest before it is handled: both dates must be non-empty, and
 * each time is checked only when it holds non-blank text, so a blank or missing time passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.IncomeExpenseBalance;

public class IncomeExpenseBalanceRequestValidator : AbstractValidator<IncomeExpenseBalanceRequest>
{
    public IncomeExpenseBalanceRequestValidator()
    {
        // Dates are only checked for presence here, so any non-empty text passes whatever its
        // format.
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required (e.g. 01.01.2026).");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required (e.g. 01.01.2026).");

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
    /// The value is trimmed first, so a padded value such as " 08:00 " passes. No culture is
    /// passed, so parsing follows the current culture.
    /// </summary>
    private static bool BeValidTime(string? time)
        => !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
}
