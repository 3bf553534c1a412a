/*
 * Result shape for the table-type report: one row per grouped category.
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByTableType
{
    public class SalesByTableTypeResponse
    {
        public List<SalesByTableTypeItemDto> Data { get; set; } = new();
    }
}
