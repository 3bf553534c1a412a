/*
 * Validator for DeleteCaseTransferMovementsRequest; its constructor adds no rules, so every
 * instance validates.
 */
using FluentValidation;
namespace ZensaRo.Application.Features.Case.DeleteCaseTransferMovements
{
    public class DeleteCaseTransferMovementsRequestValidator : AbstractValidator<DeleteCaseTransferMovementsRequest>
    {
        public DeleteCaseTransferMovementsRequestValidator()
        {

        }
    }
}
