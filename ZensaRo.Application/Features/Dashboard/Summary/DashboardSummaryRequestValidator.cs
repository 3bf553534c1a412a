/*
 * FluentValidation rules for the summary request. Both dates must be non-empty, and each time is
 * checked only when it is not blank, using the same TimeSpan parse the handler applies.
 */
using FluentValidation;
using System;

namespace ZensaRo.Application.Features.Dashboard.Summary
{
    public class DashboardSummaryRequestValidator : AbstractValidator<DashboardSummaryRequest>
    {
        public DashboardSummaryRequestValidator()
        {
            RuleFor(x => x.StartDate)
                .NotEmpty().WithMessage("Start date is required.");

            RuleFor(x => x.EndDate)
                .NotEmpty().WithMessage("End date is required.");

            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                RuleFor(x => x.StartTime)
                    .Must(BeValidTime).WithMessage("Start time must be valid (e.g. 08:00 or 08:00:00).");
            });

            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime)
                    .Must(BeValidTime).WithMessage("End time must be valid (e.g. 18:00 or 18:00:00).");
            });
        }

        /// <summary>
        /// A null or blank string returns false before Trim is reached.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
