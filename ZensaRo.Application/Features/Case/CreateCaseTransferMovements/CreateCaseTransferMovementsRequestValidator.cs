/*
 * FluentValidation validator with no rules, so every CreateCaseTransferMovementsRequest passes
 * this validation step.
 */
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Case.CreateCaseTransferMovements
{
    public class CreateCaseTransferMovementsRequestValidator : AbstractValidator<CreateCaseTransferMovementsRequest>
    {
        public CreateCaseTransferMovementsRequestValidator()
        {
        }
    }
}
