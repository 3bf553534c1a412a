/*
 * Has no rules, so UnitCode and StockID reach the handler unchecked by it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockUnitTable;

public class GetStockUnitTableRequestValidator : AbstractValidator<GetStockUnitTableRequest>
{
    public GetStockUnitTableRequestValidator()
    {

    }
}
