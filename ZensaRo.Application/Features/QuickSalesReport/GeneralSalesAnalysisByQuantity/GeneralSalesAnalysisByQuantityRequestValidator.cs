/*
 * Rejects requests whose start or end date is empty, and checks each time string only when one is
 * given.
 */
using System;
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByQuantity;

/// <summary>
/// Validator for <see cref="GeneralSalesAnalysisByQuantityRequest"/>.
/// </summary>
public class GeneralSalesAnalysisByQuantityRequestValidator : AbstractValidator<GeneralSalesAnalysisByQuantityRequest>
{
    /// <summary>
    /// Initializes validation rules for <see cref="GeneralSalesAnalysisByQuantityRequest"/>.
    /// </summary>
    public GeneralSalesAnalysisByQuantityRequestValidator()
    {
        // Only emptiness is checked here; a wrongly formatted date passes and is turned into a
        // failed response by the handler.
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required (e.g. 01.01.2026).");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required (e.g. 01.01.2026).");

        // The When guard lets blank times through, which the handler then treats as midnight for
        // the start and 23:59:59 for the end.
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
    /// Uses the current culture's TimeSpan.TryParse without the handler's exact-format fallback;
    /// the blank check also covers calls made outside the When guards.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
