/*
 * Requires both date strings to be non-empty and checks each time only when one is given, so blank
 * times pass as "not sent". Date formats are not checked here; the handler does that.
 */
using FluentValidation;
using System;

namespace ZensaRo.Application.Features.RestaurantReport.PrintedCancellationsTotal
{
    public class PrintedCancellationsTotalRequestValidator : AbstractValidator<PrintedCancellationsTotalRequest>
    {
        public PrintedCancellationsTotalRequestValidator()
        {
            RuleFor(x => x.StartDate).NotEmpty().WithMessage("StartDate is required.");
            RuleFor(x => x.EndDate).NotEmpty().WithMessage("EndDate is required.");
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
                RuleFor(x => x.StartTime).Must(BeValidTime).WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00)."));
            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
                RuleFor(x => x.EndTime).Must(BeValidTime).WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59)."));
        }

        /// <summary>
        /// Uses the same trimmed TimeSpan.TryParse check as the handler's normalization, so a time
        /// accepted here also normalizes there.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time)) return false;
            return TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
