/*
 * Payload for the POS lookup: one BankPOSDto per returned row.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBankPOS;

public class GetBankPOSResponse
{
    public List<BankPOSDto> Data { get; set; }
}
