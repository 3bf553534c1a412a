/*
 * Carries the report rows, each a stock name with its total amount; Data starts as an empty list
 * rather than null.
 */
namespace ZensaRo.Application.Features.RestaurantReport.GeneralSalesAnalysisByAmount;

public class GeneralSalesAnalysisByAmountResponse
{
    public List<GeneralSalesAnalysisByAmountItemDto> Data { get; set; } = new();
}

public class GeneralSalesAnalysisByAmountItemDto
{
    public string? StockName { get; set; }
    public decimal? Total { get; set; }
}
