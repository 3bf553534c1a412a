/*
 * Declares a FluentValidation validator for the document delete request that has no rules, so
 * every request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.DeleteDocuments;

public class DeleteDocumentsRequestValidator : AbstractValidator<DeleteDocumentsRequest>
{
    public DeleteDocumentsRequestValidator()
    {
    }
}
