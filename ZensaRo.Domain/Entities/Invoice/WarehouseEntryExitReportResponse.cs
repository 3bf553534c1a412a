/*
 * One page of an invoice list with the totals of the whole result.
 */
namespace ZensaRo.Domain.Entities.Invoice;

public class WarehouseEntryExitReportResponse
{
    public List<FaturaAG> faturaAGs { get; set; }
    public int TotalCount { get; set; }
    public int TotalPages { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}
