/*
 * Requires the source user, target user and company to be non-empty, forbids "admin" as the
 * target, and rejects copying a user onto itself. Branch has no rule, so an empty branch passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Authority.CopyUserAuthorization
{
    public class CopyUserAuthorizationRequestValidator : AbstractValidator<CopyUserAuthorizationRequest>
    {
        public CopyUserAuthorizationRequestValidator()
        {
            RuleFor(r => r.SourceUser).NotEmpty().WithMessage("Kaynak kullanıcı seçilmelidir.");
            RuleFor(r => r.TargetUser)
                .NotEmpty().WithMessage("Hedef kullanıcı seçilmelidir.")
                .NotEqual("admin").WithMessage("'admin' kullanıcısının yetkileri değiştirilemez.");
            RuleFor(r => r.Company).NotEmpty().WithMessage("Şirket seçilmelidir.");
            // This check ignores case, so "Ali" and "ALI" count as the same user.
            RuleFor(r => r).Must(r => !string.Equals(r.SourceUser, r.TargetUser, StringComparison.OrdinalIgnoreCase))
                .WithMessage("Kaynak ve hedef kullanıcı aynı olamaz.");
        }
    }
}
