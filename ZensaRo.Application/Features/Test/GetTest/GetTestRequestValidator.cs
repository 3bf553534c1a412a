/*
 * Declares no rules, so every GetTestRequest passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Test.GetTest;

public class GetTestRequestValidator : AbstractValidator<GetTestRequest>
{
    public GetTestRequestValidator()
    {
        
    }
}
