/*
 * Rejects a printed cancellations request whose StartDate or EndDate is empty. It checks each time
 * only when that time is present and not blank. Date format is left to the handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.PrintedCancellations;

public class PrintedCancellationsRequestValidator : AbstractValidator<PrintedCancellationsRequest>
{
    public PrintedCancellationsRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty()
            .WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty()
            .WithMessage("EndDate is required.");

        // StartTime validation (opsiyonel)
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            // Because of the When wrapper, a null or blank StartTime never reaches this rule.
            RuleFor(x => x.StartTime)
                .Must(BeValidTime)
                .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });

        // EndTime validation (opsiyonel)
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime)
                .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
        });
    }
    
    /// <summary>
    /// Accepts any time TimeSpan.TryParse reads, such as 08:00 or 23:59:59. 24:00 fails because
    /// hours only go up to 23.
    /// </summary>
    private static bool BeValidTime(string? time)
    {
        return !string.IsNullOrWhiteSpace(time) && 
               TimeSpan.TryParse(time.Trim(), out _);
    }
}
