/*
 * Carries the three non-nullable decimal totals set by the handler, each defaulting to zero.
 */
namespace ZensaRo.Application.Features.RestaurantReport.ComplimentaryItemsTotal
{
    public class ComplimentaryItemsTotalResponse
    {
        public decimal Miktar { get; set; }
        public decimal Fiyat { get; set; }
        public decimal Tutar { get; set; }
    }
}
