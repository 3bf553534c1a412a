/*
 * Declares a FluentValidation validator for the document upload request that has no rules, so
 * every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.Documents;

public class CreateDocumentsRequestValidator : AbstractValidator<CreateDocumentsRequest>
{
    public CreateDocumentsRequestValidator()
    {
    }
}
