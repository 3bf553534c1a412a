/*
 * Defines no rules, so every InvoicingBulkDeliveryRequest passes this validator.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.InvoicingBulkDelivery
{
    public class InvoicingBulkDeliveryRequestValidator : AbstractValidator<InvoicingBulkDeliveryRequest>
    {
        public InvoicingBulkDeliveryRequestValidator()
        {

        }
    }
}
