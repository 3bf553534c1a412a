/*
 * Payload for the bank list: one BanksDto per bank row returned.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBanks;

public class GetBanksResponse
{
    public List<BanksDto> Data { get; set; }
}
