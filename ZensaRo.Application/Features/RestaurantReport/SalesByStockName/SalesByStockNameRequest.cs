/*
 * Stok adına göre satışlar: dates with optional times and an optional stock name search, and the
 * rows grouped by stock and recording user.
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByStockName;

public class SalesByStockNameRequest : IRequest<Response<SalesByStockNameResponse>>
{
    public string StartDate { get; set; } = string.Empty;
    public string EndDate { get; set; } = string.Empty;
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public string? StockNameSearch { get; set; }
}

public class SalesByStockNameResponse
{
    public List<SalesByStockNameItemDto> Data { get; set; } = new();
}

public class SalesByStockNameItemDto
{
    public string? StockName { get; set; }
    public string? StockCode { get; set; }
    public string? MenuGroup { get; set; }
    public decimal? Quantity { get; set; }
    public decimal? Price { get; set; }
    public decimal? Amount { get; set; }
    public string? RecordedByUser { get; set; }
}
