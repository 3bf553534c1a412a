/*
 * Holds four decimal balance values, TotalBakiye and three others, each of which is zero until
 * set.
 */
namespace ZensaRo.Application.Features.RestaurantReport.IncomeExpenseBalance;

public class IncomeExpenseBalanceResponse
{
    public decimal TotalBakiye { get; set; }
    public decimal NakitBakiyesi { get; set; }
    public decimal KartBakiyesi { get; set; }
    public decimal EftHavaleBakiyesi { get; set; }
}
