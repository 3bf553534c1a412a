/*
 * Result shape for the per-user sales report: one item per KayitYapanKullanici value, with its
 * summed amount.
 */
namespace ZensaRo.Application.Features.RestaurantReport.SalesByWaiter
{
    public class SalesByWaiterResponse
    {
        public List<SalesByWaiterItemDto> Data { get; set; } = new();
    }

    public class SalesByWaiterItemDto
    {
        public string? User { get; set; }
        public decimal? Amount { get; set; }
    }
}
