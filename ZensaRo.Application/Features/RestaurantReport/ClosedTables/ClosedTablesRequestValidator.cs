/*
 * Validates ClosedTablesRequest: both dates must be present, and each time, when given, must parse
 * as a TimeSpan after trimming.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.ClosedTables;

public class ClosedTablesRequestValidator : AbstractValidator<ClosedTablesRequest>
{
    public ClosedTablesRequestValidator()
    {
        // NotEmpty rejects null, empty and whitespace-only dates, but the date format itself is
        // not checked here.
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");
        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");
        // The When guard skips blank times, so the null-forgiving call inside Must only ever
        // receives text.
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(time => BeValidTime(time!))
                .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(time => BeValidTime(time!))
                .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
        });
    }

    private static bool BeValidTime(string time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
