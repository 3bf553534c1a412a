/*
 * Payload of the account-code lookup: one DTO per row the procedure returned.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBankAccountInformationWithCode
{
    public class GetBankAccountsInformationWithCodeResponse
    {
      public List<BankAccountInformationDto> Data { get; set; }
    }
}
