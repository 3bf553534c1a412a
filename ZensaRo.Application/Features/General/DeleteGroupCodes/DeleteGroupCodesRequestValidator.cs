/*
 * Declares a FluentValidation validator for the group-code delete request that has no rules, so
 * every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.DeleteGroupCodes;

public class DeleteGroupCodesRequestValidator : AbstractValidator<DeleteGroupCodesRequest>
{
    public DeleteGroupCodesRequestValidator()
    {
    }
}
