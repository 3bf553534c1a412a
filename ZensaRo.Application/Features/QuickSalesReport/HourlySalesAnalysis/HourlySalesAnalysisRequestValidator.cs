/*
 * Rejects a missing hourly analysis date; the handler checks its format later and reports a bad
 * date as a failure.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.QuickSalesReport.HourlySalesAnalysis
{
    public class HourlySalesAnalysisRequestValidator : AbstractValidator<HourlySalesAnalysisRequest>
    {
        public HourlySalesAnalysisRequestValidator()
        {
            RuleFor(x => x.Date).NotEmpty().WithMessage("Date is required (e.g. 01.01.2026).");
        }
    }
}
