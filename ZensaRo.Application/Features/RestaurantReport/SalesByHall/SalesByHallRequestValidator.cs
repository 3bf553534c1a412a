/*
 * Rejects a hall request missing either date. Each time is checked only when non-blank, so an
 * omitted time passes and the handler uses its default.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByHall;

public class SalesByHallRequestValidator : AbstractValidator<SalesByHallRequest>
{
    public SalesByHallRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required.");
        RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required.");
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime).Must(BeValidTime!).WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime).Must(BeValidTime!).WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
        });
    }

    /// <summary>
    /// Whitespace-only input fails, but the When guards skip such values before this runs.
    /// </summary>
    private static bool BeValidTime(string? time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
