/*
 * Declares no rules, so FluentValidation finds every StockLabelsPrintingRequest valid.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.StockLabelsPrinting
{
    public class StockLabelsPrintingRequestValidator : AbstractValidator<StockLabelsPrintingRequest>
    {
        public StockLabelsPrintingRequestValidator()
        {
        }
    }
}
