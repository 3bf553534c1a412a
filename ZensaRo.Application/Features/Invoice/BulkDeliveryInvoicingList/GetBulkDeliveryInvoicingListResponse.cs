/*
 * Holds one page of mapped invoice rows plus the paging figures the repository reported for that
 * page.
 */
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingList;

public class GetBulkDeliveryInvoicingListResponse
{
    public List<InvoiceAGDto> invoiceAGDtos { get; set; }

    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
