/*
 * Declares the field rules for an EFT expense list request: both dates must be non-empty, and a
 * time is checked only when it is filled in. The date format itself is checked only by the
 * handler's exact parse.
 */
using FluentValidation;
using System;

namespace ZensaRo.Application.Features.RestaurantReport.ExpenseEftTransferList
{
    public class ExpenseEftTransferListRequestValidator : AbstractValidator<ExpenseEftTransferListRequest>
    {
        public ExpenseEftTransferListRequestValidator()
        {
            // NotEmpty rejects null, empty and whitespace-only strings.
            RuleFor(x => x.StartDate)
                .NotEmpty()
                .WithMessage("StartDate is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty()
                .WithMessage("EndDate is required.");

            // Sadece zaman alanları doluysa validasyon yapsın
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
        {
            // TryParse here uses the current culture, while the handler parses times with the
            // invariant culture.
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
