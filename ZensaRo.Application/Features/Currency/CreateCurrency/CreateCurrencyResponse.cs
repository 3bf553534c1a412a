/*
 * Returns the ID reported by p_DovizKaydet, or 0 when the procedure returned no rows.
 */
namespace ZensaRo.Application.Features.Currency.CreateCurrency;

public class CreateCurrencyResponse
{
    public int CurrencyId { get; set; }
}
