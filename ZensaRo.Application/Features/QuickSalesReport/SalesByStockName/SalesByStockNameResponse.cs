/*
 * Stok adına göre satışlar: one row per sold line with stock code, menu group, quantity, price,
 * discount, amount with VAT and discount, and who recorded it when.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.SalesByStockName;

public class SalesByStockNameResponse
{
    public List<SalesByStockNameItemDto> Data { get; set; } = new();
}

public class SalesByStockNameItemDto
{
    public string? StockCode { get; set; }
    public string? StockName { get; set; }
    public string? MenuGroup { get; set; }
    public decimal? Quantity { get; set; }
    public decimal? Price { get; set; }
    public decimal? Discount { get; set; }
    public decimal? Amount { get; set; }
    public string? RecordedByUser { get; set; }
    public DateTime? RecordDate { get; set; }
}
