/*
 * Declares the FluentValidation validator for the bulk delivery invoicing request; its constructor
 * adds no rules, so every instance passes.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingProcess
{
    public class BulkDeliveryInvoicingProcessRequestValidator : AbstractValidator<BulkDeliveryInvoicingProcessRequest>
    {
        public BulkDeliveryInvoicingProcessRequestValidator()
        {
        }
    }

}
