/*
 * Requires both date strings to be non-empty. Only when a time is given does it check that the
 * time parses as a TimeSpan after trimming. BeValidTime uses the same trim-and-TryParse as the
 * handler's NormalizeTimeString, so a time that passes here, such as 8:30, is normalized there to
 * 08:30:00.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.UnprintedCancellations;

public class UnprintedCancellationsRequestValidator : AbstractValidator<UnprintedCancellationsRequest>
{
    public UnprintedCancellationsRequestValidator()
    {
        // NotEmpty checks only that the date is present. The date text is not parsed here.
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
    private static bool BeValidTime(string? time)
        => !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
}
