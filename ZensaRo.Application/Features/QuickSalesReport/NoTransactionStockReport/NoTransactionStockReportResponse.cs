/*
 * Holds the rows of the no-transaction stock report in a list that starts empty, so a result with
 * no rows serializes as an empty list rather than null.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.NoTransactionStockReport;

/// <summary>
/// Response of Sales No Transaction Stock Report (stok_kodu, stok_isim, toplam, islem_tarihi, gun, birim, bakiye).
/// </summary>
public class NoTransactionStockReportResponse
{
    /// <summary>
    /// List of row results; empty list if no data.
    /// </summary>
    public List<NoTransactionStockReportItemDto> Data { get; set; } = new();
}

/// <summary>
/// Single row from the report (stok_id, stok_kodu, stok_isim, toplam, islem_tarihi, gun, birim, bakiye).
/// </summary>
public class NoTransactionStockReportItemDto
{
    /// <summary>
    /// Every field is nullable, so a database null in any column stays null in the row instead of
    /// becoming 0, an empty string or a default date.
    /// </summary>
    public int? StokID { get; set; }
    public string? StokKodu { get; set; }
    public string? StokIsim { get; set; }
    public decimal? Toplam { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public int? Gun { get; set; }
    public string? Birim { get; set; }
    public decimal? Bakiye { get; set; }
}
