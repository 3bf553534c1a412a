/*
 * Registers a FluentValidation validator for the service card list request that declares no rules,
 * so every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetServiceCardList;

/// <summary>
/// Hizmet kartı listesi isteği için FluentValidation doğrulayıcısı
/// </summary>
public class GetServiceCardListRequestValidator : AbstractValidator<GetServiceCardListRequest>
{
    public GetServiceCardListRequestValidator()
    {
    }
}
