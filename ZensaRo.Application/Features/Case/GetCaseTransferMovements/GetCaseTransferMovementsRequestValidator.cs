/*
 * No rules are declared, so a bad Date first fails in the handler's parse.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Case.GetCaseTransferMovements;

public class GetCaseTransferMovementsRequestValidator : AbstractValidator<GetCaseTransferMovementsRequest>
{
    public GetCaseTransferMovementsRequestValidator()
    {
    }
}
