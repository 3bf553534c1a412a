/*
 * Holds the cancellations report result. The handler fills Items from the table rows and sets
 * Total to their summed Amount.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.Cancellations;

/// <summary>
/// Response model for Cancellations (İptaller) quick sales report.
/// </summary>
public class CancellationsResponse
{
    /// <summary>
    /// Gets or sets the list of cancellation rows.
    /// </summary>
    public List<CancellationsItemDto> Items { get; set; } = new();

    /// <summary>
    /// Gets or sets the total Amount (Tutar) of all items.
    /// </summary>
    public decimal Total { get; set; }
}

/// <summary>
/// Single row in the cancellations report (tbl_HIZLISATISIPTAL).
/// </summary>
public class CancellationsItemDto
{
    /// <summary>
    /// Each property mirrors one table column and is null where that column is NULL.
    /// </summary>
    public string? StockId { get; set; }
    public string? StockName { get; set; }
    public decimal? Quantity { get; set; }
    public decimal? Price { get; set; }
    public decimal? Amount { get; set; }
    public string? User { get; set; }
    public DateTime? Date { get; set; }
}
