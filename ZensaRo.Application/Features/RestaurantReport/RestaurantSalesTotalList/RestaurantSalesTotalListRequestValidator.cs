/*
 * Checks a sales total request before it is handled. Both dates must be non-empty, and each time,
 * when present and not blank, must parse as a TimeSpan. Date format is left to the handler.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.RestaurantSalesTotalList
{
    public class RestaurantSalesTotalListRequestValidator
        : AbstractValidator<RestaurantSalesTotalListRequest>
    {
        public RestaurantSalesTotalListRequestValidator()
        {
            RuleFor(x => x.StartDate)
                .NotEmpty().WithMessage("StartDate is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty().WithMessage("EndDate is required.");

            // StartTime validation (opsiyonel)
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                // Because of the When wrapper, a null or blank StartTime skips this rule, so the
                // time stays optional.
                RuleFor(x => x.StartTime)
                    .Must(BeValidTime)
                    .WithMessage("Başlangıç saati geçerli olmalıdır (örn: 08:00 veya 08:00:00).");
            });

            // EndTime validation (opsiyonel)
            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime)
                    .Must(BeValidTime)
                    .WithMessage("Bitiş saati geçerli olmalıdır (örn: 23:59 veya 23:59:59).");
            });
        }
        
        /// <summary>
        /// For example, 08:00 and 23:59:59 pass, while 24:00 fails because TimeSpan hours only go
        /// up to 23.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            return !string.IsNullOrWhiteSpace(time) && 
                   TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
