/*
 * Holds the mapped currency list returned by the list-all handler.
 */
using ZensaRo.Application.Models.Currency.Dtos;

namespace ZensaRo.Application.Features.Currency.GetCurrency;

public class GetCurrencyResponse
{
    public List<CurrencyDto> Data { get; set; }
}
