using System.Collections.Generic;

namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByQuantity;

/// <summary>
/// Response containing list of general sales analysis by quantity records.
/// </summary>
public class GeneralSalesAnalysisByQuantityResponse
{
    /// <summary>Collection of analysis items.</summary>
    public List<GeneralSalesAnalysisByQuantityItemDto> Data { get; set; } = new();
}
