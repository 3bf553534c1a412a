/*
 * Validator with no rules, so every price-list request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockPriceList;

public class GetStockPriceListRequestValidator : AbstractValidator<GetStockPriceListRequest>
{
    public GetStockPriceListRequestValidator()
    {
    }
}
