/*
 * Validator with no rules, so every supplier request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockSuppliers;

public class GetStockSuppliersRequestValidator : AbstractValidator<GetStockSuppliersRequest>
{
    public GetStockSuppliersRequestValidator()
    {
    }
}
