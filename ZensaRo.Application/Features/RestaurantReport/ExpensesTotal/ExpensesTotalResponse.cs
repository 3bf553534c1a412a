/*
 * Holds the summed expense amount; the property is nullable, but the handler always sets it.
 */
namespace ZensaRo.Application.Features.RestaurantReport.ExpensesTotal;

public class ExpensesTotalResponse
{
  public decimal? Balance { get; set; }
}
