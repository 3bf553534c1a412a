/*
 * Validator with no rules for a request that carries no fields.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Authority.GetPermissionList;

public class GetPermissionListRequestValidator : AbstractValidator<GetPermissionListRequest>
{
    public GetPermissionListRequestValidator()
    {
    }
}
