/*
 * Validator with no rules, so every price request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockPrices;

public class GetStockPricesRequestValidator : AbstractValidator<GetStockPricesRequest>
{
    public GetStockPricesRequestValidator()
    {
    }
}
