/*
 * Declares a FluentValidation validator for GetDocumentNoCounterRequest with no rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.GetDocumentNoCounter;

    public class GetDocumentNoCounterRequestValidator : AbstractValidator<GetDocumentNoCounterRequest>
    {
        public GetDocumentNoCounterRequestValidator()
        {
        }
    }
