/*
 * One table-type row of the sales report: the category label and its summed invoice grand totals
 * (the TableType and Total aliases of the handler's SQL).
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByTableType;

public class SalesByTableTypeItemDto
{
    public string? TableType { get; set; }
    public decimal? Total { get; set; }
}
