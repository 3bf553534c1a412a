/*
 * Declares a FluentValidation validator for GetBulkDeliveryInvoicingListRequest that defines no
 * rules.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingList;

    public class GetBulkDeliveryInvoicingListRequestValidator : AbstractValidator<GetBulkDeliveryInvoicingListRequest>
    {
        public GetBulkDeliveryInvoicingListRequestValidator()
        {
        }
    }
