/*
 * FluentValidation validator for stock creation requests, with no rules registered.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.CreateStock;

public class CreateStockRequestValidator : AbstractValidator<CreateStockRequest>
{
    public CreateStockRequestValidator()
    {

    }
}
