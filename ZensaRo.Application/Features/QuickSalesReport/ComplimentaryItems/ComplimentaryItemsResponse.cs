/*
 * Result shape for the complimentary-items report: a list of free-item lines plus one Total.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.ComplimentaryItems;

public class ComplimentaryItemsResponse
{
    /// <summary>
    /// Starts as an empty list, so callers get an empty list rather than null when no lines are
    /// added.
    /// </summary>
    public List<ComplimentaryItemsItemDto> Items { get; set; } = new();
    public decimal Total { get; set; }
}

public class ComplimentaryItemsItemDto
{
    /// <summary>
    /// Every line field is nullable, so any value may be absent.
    /// </summary>
    public int? InvoiceId { get; set; }
    public string? StockName { get; set; }
    public decimal? Price { get; set; }
    public decimal? Quantity { get; set; }
    public decimal? Amount { get; set; }
    public string? RecordedBy { get; set; }
    public DateTime? RecordDate { get; set; }
    public string? ComplimentaryReason { get; set; }
    public string? ComplimentaryBy { get; set; }
    public DateTime? ComplimentaryDate { get; set; }
}
