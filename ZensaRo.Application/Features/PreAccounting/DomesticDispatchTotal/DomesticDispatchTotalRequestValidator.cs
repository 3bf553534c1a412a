/*
 * Checks a domestic dispatch request: both dates must be non-empty, and each time is checked only
 * when it is present and not whitespace, when it must parse as a TimeSpan after trimming. The date
 * shape is checked by the handler instead.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.DomesticDispatchTotal;

public class DomesticDispatchTotalRequestValidator : AbstractValidator<DomesticDispatchTotalRequest>
{
    public DomesticDispatchTotalRequestValidator()
    {
        RuleFor(x => x.StartDate).NotEmpty().WithMessage("Başlangıç tarihi gereklidir.");
        RuleFor(x => x.EndDate).NotEmpty().WithMessage("Bitiş tarihi gereklidir.");

        // Saat ayarı - opsiyonel
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime!)
                .Must(BeValidTime)
                .WithMessage("Başlangıç saati geçerli bir saat olmalıdır (örn: 09:00 veya 09:00:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime!)
                .Must(BeValidTime)
                .WithMessage("Bitiş saati geçerli bir saat olmalıdır (örn: 18:00 veya 18:00:00).");
        });
    }

    /// <summary>
    /// Trims first, so " 18:00 " passes, and parses the same way as the handler, so accepted times
    /// also normalize there.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
