/*
 * Declares no rules, so every GetCaseRequest passes validation unchanged.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Case.GetCase;

public class GetCaseRequestValidator : AbstractValidator<GetCaseRequest>
{
    public GetCaseRequestValidator()
    {
    }
}
