/*
 * Validates an expense-cash total request with FluentValidation: both dates must be non-empty, and
 * each time is checked only when it holds more than whitespace. A time that is present must parse
 * as a TimeSpan after trimming, so "08:00" and "08:00:00" pass.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.ExpenseCashTotal;

public class ExpenseCashTotalRequestValidator : AbstractValidator<ExpenseCashTotalRequest>
{
    public ExpenseCashTotalRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty().WithMessage("Başlangıç tarihi gereklidir.");
        RuleFor(x => x.EndDate).NotEmpty().WithMessage("Bitiş tarihi gereklidir.");

        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime!)
                .Must(BeValidTime)
                .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime!)
                .Must(BeValidTime)
                .WithMessage("Bitiş saati geçerli olmalıdır (örn: 18:00 veya 18:00:00).");
        });
    }

    /// <summary>
    /// Trims before parsing, so " 08:00 " passes, and repeats the blank check so the rule also
    /// stands on its own.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
