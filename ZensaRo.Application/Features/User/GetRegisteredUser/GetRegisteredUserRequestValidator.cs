/*
 * Declares no rules, so every GetRegisteredUserRequest passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.User.GetRegisteredUser;

public class GetRegisteredUserRequestValidator : AbstractValidator<GetRegisteredUserRequest>
{
    public GetRegisteredUserRequestValidator()
    {

    }
}
