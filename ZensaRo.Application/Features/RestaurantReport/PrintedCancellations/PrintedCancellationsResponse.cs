/*
 * Result shape for the printed cancellations report, with one item per grouped SQL row. Data
 * defaults to an empty list.
 */
namespace ZensaRo.Application.Features.RestaurantReport.PrintedCancellations;

public class PrintedCancellationsResponse
{
    public List<PrintedCancellationsItemDto> Data { get; set; } = new();
}

public class PrintedCancellationsItemDto
{
    /// <summary>
    /// Text fields hold an empty string, not null, when the SQL column is NULL.
    /// </summary>
    public string? TableName { get; set; }
    public string? AdisyonNo { get; set; }
    public string? StockCode { get; set; }
    public string? StockName { get; set; }
    /// <summary>
    /// Quantity and Amount are sums within a group while Price is fixed per group, so Amount equals
    /// Quantity times Price.
    /// </summary>
    public decimal? Quantity { get; set; }
    public decimal? Price { get; set; }
    public decimal? Amount { get; set; }
    public DateTime? EditDate { get; set; }
    public string? CancelReason { get; set; }
    public string? EditedByUser { get; set; }
}
