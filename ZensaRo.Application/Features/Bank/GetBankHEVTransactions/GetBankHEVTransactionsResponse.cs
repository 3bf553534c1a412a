/*
 * Payload: one BankHEVTransactionsDto per transaction row returned.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBankHEVTransactions;

public class GetBankHEVTransactionsResponse
{
    public List<BankHEVTransactionsDto> Data { get; set; }
}
