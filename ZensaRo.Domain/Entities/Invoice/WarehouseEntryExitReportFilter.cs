/*
 * Filter of the paged invoice, waybill and warehouse entry/exit lists. Empty lists and empty
 * strings mean no filter; fatTru names the document family (an InvoiceOperation member name).
 */
namespace ZensaRo.Domain.Entities.Invoice;

public class WarehouseEntryExitReportFilter
{
    public List<bool>? Cancels { get; set; } = new();
    public List<string>? Changers { get; set; } = new();
    public List<string>? Kinds { get; set; } = new();
    public List<string>? Registrants { get; set; } = new();
    public List<string>? Types { get; set; } = new();
    public List<int>? cgrup1 { get; set; } = new();
    public List<int>? cgrup2 { get; set; } = new();
    public List<int>? cgrup3 { get; set; } = new();
    public List<int>? cgrup4 { get; set; } = new();
    public List<int>? cgrup5 { get; set; } = new();
    public List<int>? cgrup6 { get; set; } = new();
    public DateTime? InvoiceDateFrom { get; set; }
    public DateTime? InvoiceDateTo { get; set; }
    public DateTime? RegisterDateFrom { get; set; }
    public DateTime? RegisterDateTo { get; set; }
    public string? CustomerCodeFrom { get; set; }
    public string? CustomerCodeTo { get; set; }
    public string? CustomerName { get; set; }
    public string? DocumentNumber { get; set; }
    public bool ShowConvertedDocuments { get; set; }
    public string? SortColumn { get; set; }
    public string? isAscDsc { get; set; }
    public string? fatTru { get; set; }
}
