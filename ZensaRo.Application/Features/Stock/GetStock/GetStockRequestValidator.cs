/*
 * FluentValidation validator for GetStockRequest that declares no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStock;

public class GetStockRequestValidator : AbstractValidator<GetStockRequest>
{
    public GetStockRequestValidator()
    {

    }
}
