/*
 * Checks CheckListRequest: both dates are required and non-blank, and optional times are trimmed
 * and parsed with TimeSpan.TryParse. Date formats are not checked here; the handler rejects bad
 * dates with its own Fail message.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.CheckList;

public class CheckListRequestValidator : AbstractValidator<CheckListRequest>
{
    public CheckListRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");
        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(time => BeValidTime(time!))
                .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00).");
        });
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(time => BeValidTime(time!))
                .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59).");
        });
    }

    /// <summary>
    /// This is the same trimmed TimeSpan.TryParse test that the handler's NormalizeTimeString
    /// applies.
    /// </summary>
    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
