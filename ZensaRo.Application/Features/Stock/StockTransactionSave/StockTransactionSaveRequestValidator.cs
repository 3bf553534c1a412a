/*
 * FluentValidation validator for save requests; its constructor adds no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.StockTransactionSave
{
    public class StockTransactionSaveRequestValidator : AbstractValidator<StockTransactionSaveRequest>
    {
        public StockTransactionSaveRequestValidator()
        {
        }
    }
}
