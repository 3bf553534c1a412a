/*
 * Checks a complimentary-items report request. Both dates must be non-empty, but only their
 * presence is checked, not their format. Each time is checked only when it is not blank, so a
 * missing or whitespace time passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItems;

public class ComplimentaryItemsRequestValidator : AbstractValidator<ComplimentaryItemsRequest>
{
    public ComplimentaryItemsRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");

        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(BeValidTime).WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime).WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
        });
    }

    /// <summary>
    /// Trims the text before TimeSpan.TryParse, so ' 08:00 ' passes. The blank check repeats the
    /// When guard, so a blank value never reaches the parse.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        if (string.IsNullOrWhiteSpace(time))
            return false;
        return TimeSpan.TryParse(time.Trim(), out _);
    }
}
