/*
 * Credit sales result: one entry per matching row plus their sum. Data starts as an empty list, so
 * it is never null by default.
 */
namespace ZensaRo.Application.Features.RestaurantReport.CreditSales
{
    public class CreditSalesResponse
    {
        public decimal? Total { get; set; }

        public List<CreditSalesItemDto> Data { get; set; } = new();
    }

    public class CreditSalesItemDto
    {
        public string? CustomerName { get; set; }

        public decimal? Amount { get; set; }
    }
}
