/*
 * Payload: one BankCreditCardDto per card row the procedure returns.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBankCreditCard;

public class GetBankCreditCardResponse
{
    public List<BankCreditCardDto> Data { get; set; }
}
