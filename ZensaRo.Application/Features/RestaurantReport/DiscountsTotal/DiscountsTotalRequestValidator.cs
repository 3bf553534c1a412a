/*
 * FluentValidation rules for the discounts total request: both date strings must be non-empty.
 * StartTime or EndTime is checked only when it holds non-whitespace text, and then it must parse
 * as a TimeSpan. Date formats are not checked here; the handler's parsing rejects them.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DiscountsTotal;

public class DiscountsTotalRequestValidator : AbstractValidator<DiscountsTotalRequest>
{
    public DiscountsTotalRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required.");
        RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required.");

        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(BeValidTime)
                .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime)
                .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
        });
    }

    /// <summary>
    /// Trims the value, then parses it with the current culture.
    /// </summary>
    private static bool BeValidTime(string time)
        => !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
}
