/*
 * Shapes the open-bills result: a count, a total amount and one entry per bill with its line
 * items.
 */
namespace ZensaRo.Application.Features.RestaurantReport.OpenTables;

public class OpenTablesResponse
{
    /// <summary>
    /// Satır sayısı (Data.Count).
    /// </summary>
    public int TotalCount { get; set; }

    /// <summary>
    /// <see cref="OpenTablesItemDto.Amount"/> değerlerinin toplamı (null amount = 0).
    /// </summary>
    public decimal TotalAmount { get; set; }

    public List<OpenTablesItemDto> Data { get; set; } = new();
}

public class OpenTablesItemDto
{
    /// <summary>
    /// Null when the bill has no table or the table ID was not found.
    /// </summary>
    public string? TableName { get; set; }
    public string? CustomerName { get; set; }
    public decimal? Amount { get; set; }
    public DateTime? OpenDate { get; set; }
    /// <summary>
    /// Filled from DuzenlemeTarihi, the bill's last edit time.
    /// </summary>
    public DateTime? CloseDate { get; set; }
    /// <summary>
    /// Ödeme durumu.
    /// </summary>
    public string? PaymentStatus { get; set; }
    /// <summary>
    /// The handler always fills this, using an empty list when the bill has no items.
    /// </summary>
    public List<TableStockItemDto>? Items { get; set; }
}

/// <summary>
/// RestaurantAdisyonKalem tablosuna göre masa kalemleri.
/// StokIsim → StockName, Miktar → Quantity, Silindi → IptalEdildi, Aciklama → IptalSebebi.
/// </summary>
public class TableStockItemDto
{
    public string? StockName { get; set; }
    public decimal? Quantity { get; set; }
    /// <summary>
    /// False when the stored Silindi value is null.
    /// </summary>
    public bool IptalEdildi { get; set; }
    public string? IptalSebebi { get; set; }
}
