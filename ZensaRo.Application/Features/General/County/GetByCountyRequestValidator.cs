/*
 * Declares a FluentValidation validator for the district request that has no rules, so every
 * request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.County;

public class GetByCountyRequestValidator : AbstractValidator<GetByCountyRequest>
{
    public GetByCountyRequestValidator()
    {
    }
}
