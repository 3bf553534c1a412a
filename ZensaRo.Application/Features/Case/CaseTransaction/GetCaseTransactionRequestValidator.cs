/*
 * Declares no rules, so a null CashMovementID reaches the handler unchecked.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Case.CaseTransaction;

public class GetCaseTransactionRequestValidator : AbstractValidator<GetCaseTransactionRequest>
{
    public GetCaseTransactionRequestValidator()
    {
    }
}
