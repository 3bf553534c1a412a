using System;

namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByQuantity;

/// <summary>
/// Single row: StockName, Total.
/// </summary>
public class GeneralSalesAnalysisByQuantityItemDto
{
    /// <summary>Stock name (StokIsim).</summary>
    public string? StockName { get; set; }

    /// <summary>Sum of Miktar per group.</summary>
    public decimal? Total { get; set; }
}
