/*
 * Payload: one BankBranchDto per branch row returned.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBankBranch;

public class GetBankBranchResponse
{
    public List<BankBranchDto> Data { get; set; }
}
