/*
 * Rejects a menu-group request that lacks either date, and checks each time of day only when one
 * is given, using the same parse the handler applies. Date formats are left to the handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.SalesByMenuGroup;

public class SalesByMenuGroupRequestValidator : AbstractValidator<SalesByMenuGroupRequest>
{
    public SalesByMenuGroupRequestValidator()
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
    /// Trims before parsing, as the handler's NormalizeTime does, so both accept the same times.
    /// </summary>
    private static bool BeValidTime(string? time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
