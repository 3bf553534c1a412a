/*
 * Validator for DeleteCaseTransactionRequest; it defines no rules, so every instance validates.
 */
using FluentValidation;
namespace ZensaRo.Application.Features.Case.DeleteCaseTransaction
{
    public class DeleteCaseTransactionRequestValidator : AbstractValidator<DeleteCaseTransactionRequest>
    {
        public DeleteCaseTransactionRequestValidator()
        {

        }
    }
}
