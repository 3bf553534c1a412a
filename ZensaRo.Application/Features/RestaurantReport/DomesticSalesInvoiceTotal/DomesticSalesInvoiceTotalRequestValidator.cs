/*
 * Requires a non-blank StartDate and EndDate and, only when StartTime or EndTime has text,
 * requires it to parse as a TimeSpan. Date formats are left to the handler, which fails any
 * request whose dates it cannot parse.
 */
using System;
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DomesticSalesInvoiceTotal
{
    public class DomesticSalesInvoiceTotalRequestValidator : AbstractValidator<DomesticSalesInvoiceTotalRequest>
    {
        public DomesticSalesInvoiceTotalRequestValidator()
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
        /// Trims first, so padded values such as " 23:59 " pass.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time)) return false;
            return TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
