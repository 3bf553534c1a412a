/*
 * Checks a cumulative per-item sales request before it is handled: both dates must be present, and
 * each time of day is parsed only when one is supplied. Date formats are not checked here.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByStockNameCumulative;

public class SalesByStockNameCumulativeRequestValidator : AbstractValidator<SalesByStockNameCumulativeRequest>
{
    public SalesByStockNameCumulativeRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required.");
        RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required.");
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime).Must(BeValidTime!).WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime).Must(BeValidTime!).WithMessage("Bitiş saati geçerli olmalıdır (örn: 18:00 veya 18:00:00).");
        });
    }

    /// <summary>
    /// Trims before parsing, so " 08:00 " passes; blank text fails, though the When guards never
    /// pass it in.
    /// </summary>
    private static bool BeValidTime(string? time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
