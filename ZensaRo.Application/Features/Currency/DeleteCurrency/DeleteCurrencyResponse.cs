/*
 * Reports the deleted ID, the success flag and a fixed confirmation message.
 */
namespace ZensaRo.Application.Features.Currency.DeleteCurrency;

public class DeleteCurrencyResponse
{
    public int CurrencyId { get; set; }
    public string Message { get; set; }
    public bool? IsSuccess { get; set; }
}
