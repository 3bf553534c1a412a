namespace ZensaRo.Application.Features.QuickSalesReport.CashRegisterSummary;

/// <summary>
/// Single row in cash register summary.
/// </summary>
public class CashRegisterSummaryRow
{
    /// <summary>
    /// Gets or sets row type.
    /// </summary>
    public string RowType { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets date.
    /// </summary>
    public DateTime? Tarihi { get; set; }

    /// <summary>
    /// Gets or sets description.
    /// </summary>
    public string? Aciklama { get; set; }

    /// <summary>
    /// Gets or sets income (Gelir) amount.
    /// </summary>
    public decimal? Gelir { get; set; }

    /// <summary>
    /// Gets or sets expense (Gider) amount.
    /// </summary>
    public decimal? Gider { get; set; }
}
