/*
 * Result payload: one BankTransactionDto for each row the procedure returns.
 */
using ZensaRo.Application.Models.Bank.Dtos;

namespace ZensaRo.Application.Features.Bank.GetBankTransaction;

public class GetBankTransactionResponse
{
    public List<BankTransactionDto> Data { get; set; }
}
