/*
 * Holds only the summed cash movement amount, with no per-movement rows.
 */
namespace ZensaRo.Application.Features.RestaurantReport.DayEndCashTotal;

public class DayEndCashTotalResponse
{
    public decimal? Total { get; set; }
}
