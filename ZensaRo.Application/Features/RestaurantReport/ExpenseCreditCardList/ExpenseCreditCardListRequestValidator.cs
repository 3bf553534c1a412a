/*
 * Declares the field rules for a card expense list request: both dates must be present, and each
 * time is validated only when supplied. Whether a date string has a usable format is left to the
 * handler.
 */
using FluentValidation;
using System;

namespace ZensaRo.Application.Features.RestaurantReport.ExpenseCreditCardList
{
    public class ExpenseCreditCardListRequestValidator : AbstractValidator<ExpenseCreditCardListRequest>
    {
        public ExpenseCreditCardListRequestValidator()
        {
            // NotEmpty fails on null, empty and whitespace-only strings alike.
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
            // Unlike the handler, this parse uses the current culture rather than the invariant
            // one.
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
