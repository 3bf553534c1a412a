/*
 * Validates a card-terminal income list request: both dates must be non-blank, and a supplied
 * start or end time must parse as a TimeSpan, while blank times pass.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.IncomePosList;

public class IncomePosListRequestValidator : AbstractValidator<IncomePosListRequest>
{
    public IncomePosListRequestValidator()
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
    /// Uses the current culture, whereas the handler parses times with the invariant culture.
    /// </summary>
    private static bool BeValidTime(string? time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
