/*
 * Payload: the matching branch rows, each as a BankBranchDto.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBankBranchWithFilterBranch;

public class GetBankBranchWithFilterBranchResponse
{
    public List<BankBranchDto> Data { get; set; }
}
