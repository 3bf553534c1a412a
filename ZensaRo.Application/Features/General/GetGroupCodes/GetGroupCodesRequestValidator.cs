/*
 * Declares a FluentValidation validator for the group-code list request that has no rules, so
 * every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.GetGroupCodes;

public class GetGroupCodesRequestValidator : AbstractValidator<GetGroupCodesRequest>
{
    public GetGroupCodesRequestValidator()
    {
    }
}
