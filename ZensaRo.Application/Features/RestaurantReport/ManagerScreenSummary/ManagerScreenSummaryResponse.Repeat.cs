/*
 * Data returned to the manager summary screen: the requested date range echoed as strings, a list
 * of labelled totals, detail rows whose keys can vary from row to row, and sales totals grouped by
 * invoice date.
 */
namespace ZensaRo.Application.Features.RestaurantReport.ManagerScreenSummary;

/// <summary>
/// Model for Manager POS / Summary screen: toplamlar, tahsilat listesi, satış listesi.
/// </summary>
public class ManagerScreenSummaryResponse
{
    /// <summary>BasTarih (Start date).</summary>
    public string StartDate { get; set; } = string.Empty;
    /// <summary>BitTarih (End date).</summary>
    public string EndDate { get; set; } = string.Empty;
    /// <summary>Toplamlar: Type and Total.</summary>
    public List<ManagerScreenTotalItemDto> Totals { get; set; } = new();
    /// <summary>Collection detail rows with dynamic columns.</summary>
    public List<Dictionary<string, object?>> CollectionDetail { get; set; } = new();
    /// <summary>Sales totals by day.</summary>
    public List<ManagerScreenSalesByDayDto> SalesDetail { get; set; } = new();
}

/// <summary>
/// One labelled amount, where Type names what Total sums.
/// </summary>
public class ManagerScreenTotalItemDto
{
    public string Type { get; set; } = string.Empty;
    public decimal Total { get; set; }
}

/// <summary>
/// One day's sales total, keyed by InvoiceDate.
/// </summary>
public class ManagerScreenSalesByDayDto
{
    public decimal Total { get; set; }
    public DateTime InvoiceDate { get; set; }
}
