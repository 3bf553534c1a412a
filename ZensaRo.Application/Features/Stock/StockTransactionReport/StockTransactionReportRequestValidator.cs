/*
 * FluentValidation validator for report requests; its constructor adds no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.StockTransactionReport
{
    public class StockTransactionReportRequestValidator : AbstractValidator<StockTransactionReportRequest>
    {
        public StockTransactionReportRequestValidator()
        {
        }
    }
}
