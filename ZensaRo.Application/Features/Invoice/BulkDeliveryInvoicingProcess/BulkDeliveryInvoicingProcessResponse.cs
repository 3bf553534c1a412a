/*
 * Wraps bulk invoicing results in a list of details whose fields are all nullable.
 */
namespace ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingProcess
{
    public class BulkDeliveryInvoicingProcessResponse
    {
        /// <summary>
        /// Stays null until set, since it has no initializer.
        /// </summary>
        public List<BulkDeliveryInvoicingProcessResponseDetail>? ReturnInformationList { get; set; }
    }

    public class BulkDeliveryInvoicingProcessResponseDetail
    {
        public int? InvoiceId { get; set; }
        public string? Message { get; set; }
        public bool? IsSuccess { get; set; }
    }
}
