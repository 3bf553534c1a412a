/*
 * Rejects a GetUserRequest whose Id is zero or negative: Id 0 fails, Id 1 passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.User.GetUser;

public class GetUserRequestValidator : AbstractValidator<GetUserRequest>
{
    public GetUserRequestValidator()
    {
        RuleFor(r => r.Id)
            .GreaterThan(0)
                .WithMessage("Geçerli bir kullanıcı seçilmelidir.");
    }
}
