/*
 * Declares no rules, so FluentValidation finds every StockCensusCancellationRequest valid, and
 * Date gets no range check here.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.StockCensusCancellation
{
    public class StockCensusCancellationRequestValidator : AbstractValidator<StockCensusCancellationRequest>
    {
        public StockCensusCancellationRequestValidator()
        {
        }
    }
}
