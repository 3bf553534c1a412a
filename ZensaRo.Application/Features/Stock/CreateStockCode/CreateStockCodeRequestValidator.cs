/*
 * FluentValidation validator for stock-code requests, with an empty rule set.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.CreateStockCode;

public class CreateStockCodeRequestValidator : AbstractValidator<CreateStockCodeRequest>
{
    public CreateStockCodeRequestValidator()
    {

    }
}
