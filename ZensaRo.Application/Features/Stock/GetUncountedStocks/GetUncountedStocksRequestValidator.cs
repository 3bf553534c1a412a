/*
 * Registers a FluentValidation validator for GetUncountedStocksRequest. Its constructor adds no
 * rules, so every instance passes it.
 */
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Parameters;
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetUncountedStocks;

public class GetUncountedStocksRequestValidator : AbstractValidator<GetUncountedStocksRequest>
{
    public GetUncountedStocksRequestValidator()
    {
        
    }
}
