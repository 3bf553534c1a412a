/*
 * Result shape: a list, empty by default, of stock names with their summed discounted amounts.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.GeneralSalesAnalysisByAmount;

public class GeneralSalesAnalysisByAmountResponse
{
    public List<GeneralSalesAnalysisByAmountItemDto> Data { get; set; } = new();
}

public class GeneralSalesAnalysisByAmountItemDto
{
    public string? StockName { get; set; }
    public decimal? Total { get; set; }
}
