/*
 * Validator for DeleteCaseRequest; it defines no rules, so every instance validates.
 */
using FluentValidation;
namespace ZensaRo.Application.Features.Case.CreateCase
{
    public class DeleteCaseRequestValidator : AbstractValidator<DeleteCaseRequest>
    {
        public DeleteCaseRequestValidator()
        {

        }
    }
}
