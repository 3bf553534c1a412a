/*
 * Returns a list of invoice IDs, initialised as an empty list.
 */
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Invoice.InvoicingBulkDelivery
{
    public class InvoicingBulkDeliveryResponse
    {
        public List<int> InvoiceIdList { get; set; } = new List<int>();
    }
}
