/*
 * Holds no rules, so FluentValidation accepts every cancellation request, including one with the
 * default DateTime.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.ProcessedStockCensusCancellation
{
    public class ProcessedStockCensusCancellationRequestValidator : AbstractValidator<ProcessedStockCensusCancellationRequest>
    {
        public ProcessedStockCensusCancellationRequestValidator()
        {
        }
    }
}
