/*
 * One page of the entry and exit report: the mapped rows plus the paging figures the repository
 * returned.
 */
using ZensaRo.Application.Models.Invoice.Dtos;

namespace ZensaRo.Application.Features.Stock.GetWarehouseEntryExitReport;

public class GetWarehouseEntryExitReportResponse
{
    public List<InvoiceAGDto> invoiceAGDtos { get; set; }
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
