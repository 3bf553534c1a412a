/*
 * Checks a commission report request: both date strings must be non-empty, and each time string
 * that is given must parse as a TimeSpan, while the handler checks the date format itself.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.PlasiyerCommissionReport;

public class PlasiyerCommissionReportRequestValidator : AbstractValidator<PlasiyerCommissionReportRequest>
{
    public PlasiyerCommissionReportRequestValidator()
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
    /// The value is trimmed before parsing; since the When guards skip blank times, the null check
    /// matters only when this method is called directly.
    /// </summary>
    private static bool BeValidTime(string time) =>
        !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
}
