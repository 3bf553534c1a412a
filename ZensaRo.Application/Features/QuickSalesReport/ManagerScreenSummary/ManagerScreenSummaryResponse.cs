/*
 * Carries the manager summary back to the caller: the request's date strings, typed total rows,
 * collection detail rows shaped as column-name dictionaries, and one sales row per day. Every list
 * starts empty, so an empty result serializes as an empty list rather than null.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.ManagerScreenSummary;

/// <summary>
/// Response of manager screen summary report: totals (p_ToplamTutarlar), collection detail (p_TahsilatToplamlariDetay), sales by day.
/// </summary>
public class ManagerScreenSummaryResponse
{
    /// <summary>
    /// These hold the trimmed input strings exactly as given, not a normalized or parsed date.
    /// </summary>
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;

    /// <summary>
    /// Rows from p_ToplamTutarlar (Tip, Toplam).
    /// </summary>
    public List<ManagerScreenTotalItemDto> Totals { get; set; } = new();

    /// <summary>
    /// Rows from p_TahsilatToplamlariDetay (dynamic columns).
    /// </summary>
    public List<Dictionary<string, object?>> CollectionDetail { get; set; } = new();

    /// <summary>
    /// Rows from sales by day query (Total, InvoiceDate).
    /// </summary>
    public List<ManagerScreenSalesByDayDto> SalesDetail { get; set; } = new();
}

/// <summary>
/// One row from p_ToplamTutarlar (Tip, Toplam).
/// </summary>
public class ManagerScreenTotalItemDto
{
    /// <summary>
    /// The handler fills a database null in Type with an empty string and a null in Total with 0.
    /// </summary>
    public string Type { get; set; } = string.Empty;
    public decimal Total { get; set; }
}

/// <summary>
/// One row from sales by day query (Total, InvoiceDate timestamp).
/// </summary>
public class ManagerScreenSalesByDayDto
{
    /// <summary>
    /// A null daily sum from the query becomes 0.
    /// </summary>
    public decimal Total { get; set; }
    /// <summary>
    /// Rounded per-day timestamp (DATEADD(day, 0, DATEDIFF(day, 0, KayitTarihi)) – truncate time).
    /// </summary>
    public DateTime InvoiceDate { get; set; }
}
