/*
 * FluentValidation validator for stock count requests, with an empty rule set.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.CreateStockTaking;

public class CreateStockCensusRequestValidator : AbstractValidator<CreateStockCensusRequest>
{
    public CreateStockCensusRequestValidator()
    {

    }
}
