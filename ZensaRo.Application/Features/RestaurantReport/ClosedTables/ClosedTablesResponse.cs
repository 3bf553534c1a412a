/*
 * Shapes the closed-tables report: a row count, an amount total and one row per check, each with
 * its stock lines and their cancel flags.
 */
namespace ZensaRo.Application.Features.RestaurantReport.ClosedTables;

public class ClosedTablesResponse
{
    public int TotalCount { get; set; }
    public decimal TotalAmount { get; set; }
    public List<ClosedTablesItemDto> Data { get; set; } = new();
}

public class ClosedTablesItemDto
{
    public string? TableName { get; set; }
    public string? CustomerName { get; set; }
    public decimal? Amount { get; set; }
    public DateTime? OpenDate { get; set; }
    public DateTime? CloseDate { get; set; }
    public string? PaymentStatus { get; set; }
    /// <summary>
    /// Has no initializer, so it stays null unless set, unlike Data above.
    /// </summary>
    public List<ClosedTableStockItemDto> Items { get; set; }
}

public class ClosedTableStockItemDto
{
    public string? StockName { get; set; }
    public decimal? Quantity { get; set; }
    public bool IptalEdildi { get; set; }
    public string? IptalSebebi { get; set; }
}
