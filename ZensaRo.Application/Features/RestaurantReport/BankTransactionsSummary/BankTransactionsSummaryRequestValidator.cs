/*
 * Checks the bank summary request: both dates must be non-empty, and each time is checked only
 * when it is given, so blank times pass. The date layout is not checked here, since the handler
 * rejects dates it cannot parse.
 */
namespace ZensaRo.Application.Features.RestaurantReport.BankTransactionsSummary;

public class BankTransactionsSummaryRequestValidator: AbstractValidator<BankTransactionsSummaryRequest>
{
    public BankTransactionsSummaryRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");

        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");

        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime)
                .Must(BeValidTime).WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });

        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime)
                .Must(BeValidTime).WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
        });
    }

    /// <summary>
    /// Accepts anything TimeSpan.TryParse accepts after trimming, such as 08:00 or 08:00:00.
    /// </summary>
    private static bool BeValidTime(string? time)
    {
        return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
    }
}
