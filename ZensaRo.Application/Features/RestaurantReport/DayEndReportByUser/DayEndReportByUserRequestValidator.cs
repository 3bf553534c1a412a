/*
 * Checks a by-user day-end request before it is handled: both dates must be present and not just
 * whitespace, while each time is checked only when it holds text, so a null or blank time passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndReportByUser;

public class DayEndReportByUserRequestValidator : AbstractValidator<DayEndReportByUserRequest>
{
    public DayEndReportByUserRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");

        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(BeValidTime)
                .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime)
                .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59).");
        });
    }

    /// <summary>
    /// Any TimeSpan form passes under the current culture, so 08:00 is accepted and so is 8, which
    /// parses as eight days.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        if (string.IsNullOrWhiteSpace(time))
            return false;

        return TimeSpan.TryParse(time.Trim(), out _);
    }
}
