/*
 * Holds no rules, so every reset request passes FluentValidation, including default dates and a
 * WarehouseID of 0.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.ResetUncountedStocks
{
    public class ResetUncountedStocksRequestValidator : AbstractValidator<ResetUncountedStocksRequest>
    {
        public ResetUncountedStocksRequestValidator()
        {
        }
    }
}
