/*
 * Report rows for unprinted cancellations. Data defaults to an empty list.
 */
namespace ZensaRo.Application.Features.RestaurantReport.UnprintedCancellations;

public class UnprintedCancellationsResponse
{
    public List<UnprintedCancellationsItemDto> Data { get; set; } = new();
}

public class UnprintedCancellationsItemDto
{
    public string? TableName { get; set; }
    public string? AdisyonNo { get; set; }
    public string? StockCode { get; set; }
    public string? StockName { get; set; }
    public decimal? PrintedCancelQuantity { get; set; }
    public decimal? Quantity { get; set; }
    public decimal? Price { get; set; }
    /// <summary>
    /// Amount is PrintedCancelQuantity times Price, computed in the query. For example, 2 × 15.50 =
    /// 31.00.
    /// </summary>
    public decimal? Amount { get; set; }
    public DateTime? EditDate { get; set; }
    public string? CancelReason { get; set; }
    public string? EditedByUser { get; set; }
}
