/*
 * Kümülatif stok satışları request: dates with optional times and an optional stock name search.
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByStockNameCumulative;

public class SalesByStockNameCumulativeRequest : IRequest<Response<SalesByStockNameCumulativeResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public string? StockNameSearch { get; set; }
}
