/*
 * Checks a domestic sales request: both dates must be non-empty, and a time that is present must
 * parse as a TimeSpan after trimming. The date format is left to the handler, which rejects shapes
 * outside its list.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.DomesticSalesTotal;

public class DomesticSalesTotalRequestValidator : AbstractValidator<DomesticSalesTotalRequest>
{
    public DomesticSalesTotalRequestValidator()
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
    /// Uses the same TimeSpan.TryParse as the handler, so a time that passes here also normalizes
    /// there.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
