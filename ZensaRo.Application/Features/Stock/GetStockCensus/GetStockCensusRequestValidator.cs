/*
 * Registers a FluentValidation validator for the stock count request with no rules, so every
 * request passes it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockCensus;

/// <summary>
/// Stok Sayım isteği için FluentValidation doğrulayıcısı
/// </summary>
public class GetStockCensusRequestValidator : AbstractValidator<GetStockCensusRequest>
{
    public GetStockCensusRequestValidator()
    {
    }
}
