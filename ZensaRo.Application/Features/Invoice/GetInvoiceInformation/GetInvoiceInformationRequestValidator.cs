/*
 * Validator for the header request; it has no rules, so any InvoiceID passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceInformation;

public class GetInvoiceInformationRequestValidator: AbstractValidator<GetInvoiceInformationRequest>
{
public GetInvoiceInformationRequestValidator()
{
    
}


}
