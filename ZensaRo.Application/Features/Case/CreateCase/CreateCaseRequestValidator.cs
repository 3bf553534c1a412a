/*
 * Validator for CreateCaseRequest; its constructor adds no rules, so every instance validates.
 */
using FluentValidation;
namespace ZensaRo.Application.Features.Case.CreateCase
{
    public class CreateCaseRequestValidator : AbstractValidator<CreateCaseRequest>
    {
        public CreateCaseRequestValidator()
        {

        }
    }
}
