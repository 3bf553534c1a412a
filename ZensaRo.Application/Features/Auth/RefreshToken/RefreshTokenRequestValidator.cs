/*
 * Rejects refresh requests whose token is null or empty, or whose user ID is zero or negative; the
 * company ID has no rule.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Auth.RefreshToken;

public class RefreshTokenRequestValidator : AbstractValidator<RefreshTokenRequest>
{
    public RefreshTokenRequestValidator()
    {
        RuleFor(x => x.RefreshToken)
            .NotEmpty().WithMessage("Refresh token is required.");

        RuleFor(x => x.UserId)
            .GreaterThan(0).WithMessage("User ID must be greater than zero.");
    }
}
