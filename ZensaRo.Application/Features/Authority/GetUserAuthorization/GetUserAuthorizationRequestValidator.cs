/*
 * Requires User and Company to be non-empty; Branch has no rule, so an empty branch reaches the
 * query as is.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Authority.GetUserAuthorization;

public class GetUserAuthorizationRequestValidator : AbstractValidator<GetUserAuthorizationRequest>
{
    public GetUserAuthorizationRequestValidator()
    {
        RuleFor(r => r.User)
            .NotEmpty().WithMessage("Kullanıcı seçilmelidir.");

        RuleFor(r => r.Company)
            .NotEmpty().WithMessage("Şirket seçilmelidir.");
    }
}
