/*
 * FluentValidation validator with no rules, so every GetRegisteredUserFatRequest passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.User.GetRegisteredUser;

public class GetRegisteredUserFatRequestValidator : AbstractValidator<GetRegisteredUserFatRequest>
{
    public GetRegisteredUserFatRequestValidator()
    {
    }
}
