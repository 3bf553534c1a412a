/*
 * Carries the summed incoming POS amount for the requested period.
 */
namespace ZensaRo.Application.Features.RestaurantReport.DayEndPosIncomeTotal;

public class DayEndPosIncomeTotalResponse
{
    public decimal? Total { get; set; }
}
