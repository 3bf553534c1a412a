/*
 * Result shape of the cumulative per-item report: a list of rows, each giving an item's stock
 * name, code, menu group, quantity, unit price and amount. Every field is nullable, so a row can
 * carry missing values.
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByStockNameCumulative;

public class SalesByStockNameCumulativeResponse
{
    /// <summary>
    /// Starts as an empty list, so callers never see null.
    /// </summary>
    public List<SalesByStockNameCumulativeItemDto> Data { get; set; } = new();
}

/// <summary>
/// Stok adı, Miktar, Fiyat, Tutar listesi
/// </summary>
public class SalesByStockNameCumulativeItemDto
{
    /// <summary>
    /// Stok adı
    /// </summary>
    public string? StockName { get; set; }

    /// <summary>
    /// Stok kodu
    /// </summary>
    public string? StockCode { get; set; }

    /// <summary>
    /// Menü grubu
    /// </summary>
    public string? MenuGroup { get; set; }

    /// <summary>
    /// Miktar
    /// </summary>
    public decimal? Quantity { get; set; }

    /// <summary>
    /// Birim fiyat
    /// </summary>
    public decimal? Price { get; set; }

    /// <summary>
    /// Tutar
    /// </summary>
    public decimal? Amount { get; set; }
}
