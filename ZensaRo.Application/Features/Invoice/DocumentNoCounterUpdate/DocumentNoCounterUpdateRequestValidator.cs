/*
 * Registers no rules, so DocumentNumber and Type reach the handler without FluentValidation
 * checks.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.DocumentNoCounterUpdate;
public class DocumentNoCounterUpdateRequestValidator : AbstractValidator<DocumentNoCounterUpdateRequest>
{
    public DocumentNoCounterUpdateRequestValidator()
    {
    }
}
