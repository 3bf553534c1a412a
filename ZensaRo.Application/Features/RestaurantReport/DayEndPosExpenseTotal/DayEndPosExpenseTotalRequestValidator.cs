using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndPosExpenseTotal;

public class DayEndPosExpenseTotalRequestValidator : AbstractValidator<DayEndPosExpenseTotalRequest>
{
    public DayEndPosExpenseTotalRequestValidator()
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

    private static bool BeValidTime(string time)
    {
        if (string.IsNullOrWhiteSpace(time))
            return false;

        return TimeSpan.TryParse(time.Trim(), out _);
    }
}
