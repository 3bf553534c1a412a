/*
 * Declares a FluentValidation validator for the group-code create request that has no rules, so
 * every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.CreateGroupCodes;

public class CreateGroupCodesRequestValidator : AbstractValidator<CreateGroupCodesRequest>
{
    public CreateGroupCodesRequestValidator()
    {
    }
}
