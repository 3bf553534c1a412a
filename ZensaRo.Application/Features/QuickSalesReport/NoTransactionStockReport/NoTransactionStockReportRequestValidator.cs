/*
 * Checks that a no-transaction stock report request carries a start and end date and that any time
 * given parses as a TimeSpan. The date strings are only checked for presence here, not parsed, so
 * a value such as "abc" still passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.NoTransactionStockReport;

/// <summary>
/// Validator for <see cref="NoTransactionStockReportRequest"/>.
/// </summary>
public class NoTransactionStockReportRequestValidator : AbstractValidator<NoTransactionStockReportRequest>
{
    public NoTransactionStockReportRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required (e.g. 01.01.2026).");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required (e.g. 01.01.2026).");

        // The time rule runs only for a non-blank value, so a null, empty or whitespace StartTime
        // is accepted and treated as absent; "08:00" passes, "8 o'clock" fails.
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
    /// Called only through the When guard above, so the blank check is a second guard; TimeSpan
    /// parsing also accepts a bare number such as "2" as a day count.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
