/*
 * Declares a FluentValidation validator for the company request that has no rules, so every
 * request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.GetCompany;

public class GetCompanyRequestValidator : AbstractValidator<GetCompanyRequest>
{
    public GetCompanyRequestValidator()
    {
    }
}
