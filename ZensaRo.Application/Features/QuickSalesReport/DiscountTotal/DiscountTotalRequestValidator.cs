/*
 * Sets FluentValidation rules for the discount request: both dates must be non-empty, and each
 * time is checked only when it has non-whitespace text. The date format itself is checked later,
 * by the handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.DiscountTotal;

public class DiscountTotalRequestValidator : AbstractValidator<DiscountTotalRequest>
{
    public DiscountTotalRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required (e.g. 01.01.2026).");
        RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required (e.g. 01.01.2026).");
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            RuleFor(x => x.StartTime).Must(BeValidTime).WithMessage("Start time must be valid (e.g. 00:00:00)."));
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            RuleFor(x => x.EndTime).Must(BeValidTime).WithMessage("End time must be valid (e.g. 23:59:59)."));
    }

    private static bool BeValidTime(string? time)
    {
        if (string.IsNullOrWhiteSpace(time)) return false;
        var t = time.Trim();
        // This parses with the current culture, unlike the handler's invariant parsing, so what
        // passes can differ with the server locale.
        return TimeSpan.TryParse(t, out _);
    }
}
