/*
 * Checks a daily sales chart request before it is handled: both dates must be non-empty, and each
 * time that is given must parse as a TimeSpan. Date formats are checked only by the handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.DailySalesChart;

public class DailySalesChartRequestValidator : AbstractValidator<DailySalesChartRequest>
{
    public DailySalesChartRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required (e.g. 01.01.2026).");
        RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required (e.g. 01.01.2026).");
        // A blank time skips its rule, and the handler then applies its defaults.
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () => RuleFor(x => x.StartTime).Must(BeValidTime).WithMessage("Start time must be valid (e.g. 00:00:00)."));
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () => RuleFor(x => x.EndTime).Must(BeValidTime).WithMessage("End time must be valid (e.g. 23:59:59)."));
    }

    private static bool BeValidTime(string time) => !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
}
