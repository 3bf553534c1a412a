/*
 * Carries the manager summary: the echoed input dates, the per-type totals, the collection rows
 * with their columns left open, and sales per day.
 */
namespace ZensaRo.Application.Features.RestaurantReport.ManagerScreenSummary;

public class ManagerScreenSummaryResponse
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    /// <summary>
    /// One entry per row returned by the totals procedure, in the order it returned them.
    /// </summary>
    public List<ManagerScreenTotalItemDto> Totals { get; set; } = new();
    /// <summary>
    /// Tahsilat Detay: SP p_TahsilatToplamlariDetay satırları (kolon adı → değer, SqlDataReader → Dictionary).
    /// </summary>
    public List<Dictionary<string, object?>> CollectionDetail { get; set; } = new();
    /// <summary>
    /// One entry per calendar day that has sales, ordered by day. Days with no matching invoices
    /// are absent rather than zero.
    /// </summary>
    public List<ManagerScreenSalesByDayDto> SalesDetail { get; set; } = new();
}

/// <summary>
/// Toplamlar: SP p_ToplamTutarlar kolonları Tip, Toplam (SqlDataReader ile doldurulur).
/// </summary>
public class ManagerScreenTotalItemDto
{
    public string? Type { get; set; }
    /// <summary>
    /// 0 when the procedure returned null.
    /// </summary>
    public decimal Total { get; set; }
}

public class ManagerScreenSalesByDayDto
{
    public decimal Total { get; set; }
    /// <summary>
    /// Midnight of the sales day.
    /// </summary>
    public DateTime InvoiceDate { get; set; }
}
