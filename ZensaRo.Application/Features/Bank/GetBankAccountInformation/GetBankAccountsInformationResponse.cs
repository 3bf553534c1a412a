/*
 * Payload of the ID lookup: one DTO per stored procedure row, possibly none.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBankAccountInformation
{
    public class GetBankAccountsInformationResponse
    {
      public List<BankAccountInformationDto> Data { get; set; }
    }
}
