/*
 * Declares a FluentValidation validator for the request that has no rules, so every request passes
 * it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.GetRequiredFields;

public class GetRequiredFieldsRequestValidator : AbstractValidator<GetRequiredFieldsRequest>
{
    public GetRequiredFieldsRequestValidator()
    {
    }
}
