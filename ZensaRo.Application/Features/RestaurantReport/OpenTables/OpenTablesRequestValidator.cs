/*
 * Makes both dates required and checks that any time given parses as a TimeSpan. The date formats
 * themselves are checked only later, by the handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.OpenTables;

public class OpenTablesRequestValidator : AbstractValidator<OpenTablesRequest>
{
    public OpenTablesRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required.");

        // The time rule runs only when a time is given, because a blank time means no time bound.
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
    /// Uses the same TimeSpan.TryParse test as the handler, so a time that passes here also parses
    /// there.
    /// </summary>
    private static bool BeValidTime(string? time)
    {
        if (string.IsNullOrWhiteSpace(time)) return false;
        return TimeSpan.TryParse(time.Trim(), out _);
    }
}
