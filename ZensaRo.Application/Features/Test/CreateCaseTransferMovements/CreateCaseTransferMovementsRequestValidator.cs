/*
 * Registers a FluentValidation validator with no rules, so every transfer request passes
 * unchecked.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Test.CreateCaseTransferMovements;

public class CreateCaseTransferMovementsRequestValidator : AbstractValidator<CreateCaseTransferMovementsRequest>
{
    public CreateCaseTransferMovementsRequestValidator()
    {
        
    }
}
