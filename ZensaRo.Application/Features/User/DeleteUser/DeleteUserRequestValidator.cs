/*
 * Rejects an Id of zero or below, for example 0 or -3, with a Turkish message.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.User.DeleteUser;

public class DeleteUserRequestValidator : AbstractValidator<DeleteUserRequest>
{
    public DeleteUserRequestValidator()
    {
        RuleFor(r => r.Id)
            .GreaterThan(0)
            .WithMessage("Geçerli bir kullanıcı seçilmelidir.");
    }
}
