/*
 * Holds the currency rows whose ID matched the looked-up code.
 */
using ZensaRo.Application.Models.Currency.Dtos;

namespace ZensaRo.Application.Features.Currency.GetCurrencyWithCode;

public class GetCurrencyWithCodeResponse
{
    public List<CurrencyDto> Data { get; set; }
}
