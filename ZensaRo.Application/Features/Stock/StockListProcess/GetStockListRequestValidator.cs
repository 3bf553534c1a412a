/*
 * Defines no rules, so every stock list request passes FluentValidation as sent.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.StockListProcess
{
    public class GetStockListRequestValidator : AbstractValidator<GetStockListRequest>
    {
        public GetStockListRequestValidator()
        {

        }
    }
}
