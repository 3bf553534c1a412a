/*
 * FluentValidation validator for the invoice-lines request; it defines no rules, so any InvoiceID
 * passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.GetInvoiceLineWithInvoiceID;

public class GetInvoiceLineWithInvoiceIDRequestValidator: AbstractValidator<GetInvoiceLineWithInvoiceIDRequest>
{
public GetInvoiceLineWithInvoiceIDRequestValidator()
{
    
}


}
