/*
 * Declares a FluentValidation validator for the document list request that has no rules, so every
 * request passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.General.GetByDocuments;

public class GetByDocumentsRequestValidator : AbstractValidator<GetByDocumentsRequest>
{
    public GetByDocumentsRequestValidator()
    {
    }
}
