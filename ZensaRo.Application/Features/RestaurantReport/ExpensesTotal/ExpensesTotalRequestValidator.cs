/*
 * Requires start and end dates and checks the optional times only when they are non-blank, which
 * mirrors the sales-by-amount validator.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.ExpensesTotal;

public class ExpensesTotalRequestValidator : AbstractValidator<ExpensesTotalRequest>
{
  public ExpensesTotalRequestValidator()
  {
    RuleFor(x => x.StartDate)
      .NotEmpty().WithMessage("StartDate is required.");

    RuleFor(x => x.EndDate)
      .NotEmpty().WithMessage("EndDate is required.");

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
  /// Parses with the current culture only, whereas the handler parses times with invariant culture,
  /// so a time can pass here yet be ignored there.
  /// </summary>
  private static bool BeValidTime(string time) =>
    !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
}
