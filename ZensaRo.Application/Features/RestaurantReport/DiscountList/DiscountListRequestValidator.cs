/*
 * FluentValidation rules for the discount list request: StartDate and EndDate must be non-empty. A
 * StartTime or EndTime is checked only when it holds non-whitespace text, and then it must parse
 * as a TimeSpan. The date format itself is left to the handler's parsing.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DiscountList;

public class DiscountListRequestValidator : AbstractValidator<DiscountListRequest>
{
    public DiscountListRequestValidator()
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
