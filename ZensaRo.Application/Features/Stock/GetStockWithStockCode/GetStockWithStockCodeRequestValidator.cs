/*
 * FluentValidation validator for GetStockWithStockCodeRequest. Its constructor adds no rules, so
 * it accepts every request.
 */
using FluentValidation;
using Microsoft.IdentityModel.Tokens;

namespace ZensaRo.Application.Features.Stock.GetStockWithStockCode;

public class GetStockWithStockCodeRequestValidator : AbstractValidator<GetStockWithStockCodeRequest>
{
    public GetStockWithStockCodeRequestValidator()
    {

    }
}
