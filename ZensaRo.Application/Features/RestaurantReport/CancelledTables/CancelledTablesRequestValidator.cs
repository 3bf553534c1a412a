/*
 * Checks a cancelled-tables request before it is handled: both dates must be non-empty, and any
 * time given must parse as a TimeSpan after trimming. Date formats are not checked here; the
 * handler rejects them itself.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.CancelledTables
{
    /// <summary>
    /// İptal edilmiş paket olmayan masalar raporu isteği için validation
    /// </summary>
    public class CancelledTablesRequestValidator : AbstractValidator<CancelledTablesRequest>
    {
        public CancelledTablesRequestValidator()
        {
            RuleFor(x => x.StartDate)
                .NotEmpty()
                .WithMessage("StartDate is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty()
                .WithMessage("EndDate is required.");

            // StartTime ve EndTime opsiyonel, ama girilmişse geçerli olmalı
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                // Uses the same TimeSpan.TryParse as the handler, so a time that passes here also
                // normalizes there.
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
        /// Blank input fails, though the When guards keep blank times from reaching this check.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            if (string.IsNullOrWhiteSpace(time))
                return false;

            return System.TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
