/*
 * Checks an IncomeEftTransferListRequest. Both dates must be non-empty, and each time must parse
 * as a TimeSpan only when it holds non-blank text. Date format is left to the handler, which
 * rejects bad dates with its own message.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.IncomeEftTransferList;

public class IncomeEftTransferListRequestValidator : AbstractValidator<IncomeEftTransferListRequest>
{
    public IncomeEftTransferListRequestValidator()
    {
        RuleFor(x => x.StartDate)
            .NotEmpty().WithMessage("StartDate is required.");
        RuleFor(x => x.EndDate)
            .NotEmpty().WithMessage("EndDate is required.");
        When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
        {
            RuleFor(x => x.StartTime).Must(BeValidTime).WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
        });
        When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
        {
            RuleFor(x => x.EndTime).Must(BeValidTime).WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
        });
    }

    /// <summary>
    /// Trims before parsing, so " 08:00 " passes. The current culture is used here, while the
    /// handler parses times with the invariant culture.
    /// </summary>
    private static bool BeValidTime(string? time)
        => !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
}
