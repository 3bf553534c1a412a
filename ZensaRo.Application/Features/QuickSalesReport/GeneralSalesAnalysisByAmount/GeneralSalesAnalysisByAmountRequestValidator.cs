/*
 * Rejects requests whose dates are blank, and checks the optional times only when they are given.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByAmount;

public class GeneralSalesAnalysisByAmountRequestValidator : AbstractValidator<GeneralSalesAnalysisByAmountRequest>
{
    public GeneralSalesAnalysisByAmountRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required (e.g. 01.01.2026).");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required (e.g. 01.01.2026).");

        // Blank times skip the rule entirely, which matches the handler treating them as absent.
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
    /// Checks TimeSpan parsing in the current culture only, unlike the handler, which also tries
    /// fixed layouts with the invariant culture.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
