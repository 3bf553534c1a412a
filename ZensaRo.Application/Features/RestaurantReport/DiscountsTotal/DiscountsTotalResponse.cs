/*
 * Holds the summed discount that the discounts total handler returns on success.
 */
namespace ZensaRo.Application.Features.RestaurantReport.DiscountsTotal;

public class DiscountsTotalResponse
{
    public decimal? Total { get; set; }
}
