/*
 * Rejects requests whose StartDate or EndDate is missing or blank, and checks that StartTime and
 * EndTime, when they have text, parse as a TimeSpan. Date formats are not checked here, because
 * the handler fails any date it cannot parse.
 */
using System;
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.DomesticSalesTotalList
{
    public class DomesticSalesTotalListRequestValidator : AbstractValidator<DomesticSalesTotalListRequest>
    {
        public DomesticSalesTotalListRequestValidator()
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
        /// Trims before parsing, so padded values such as " 08:00 " pass, as they do after the
        /// handler's own trim.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time)) return false;
            return TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
