/*
 * Defines no rules, so StockID and UnitCode pass this validator with no checks.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockUnitDenominator;

public class GetStockUnitDenominatorRequestValidator : AbstractValidator<GetStockUnitDenominatorRequest>
{
    public GetStockUnitDenominatorRequestValidator()
    {

    }
}
