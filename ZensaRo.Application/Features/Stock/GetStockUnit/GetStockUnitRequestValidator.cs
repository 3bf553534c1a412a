/*
 * Contains no rules, so every stock unit list request passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockUnit;

public class GetStockUnitRequestValidator : AbstractValidator<GetStockUnitRequest>
{
    public GetStockUnitRequestValidator()
    {

    }
}
