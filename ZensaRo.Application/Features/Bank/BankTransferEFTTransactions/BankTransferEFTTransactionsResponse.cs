/*
 * Outcome of a transfer or EFT request; TransactionId is set only on a successful save.
 */
namespace ZensaRo.Application.Features.Bank.BankTransferEFTTransactions;
public class BankTransferEFTTransactionsResponse
{
    public bool IsSuccess { get; set; }
    public string? Message { get; set; }
    public int? TransactionId { get; set; }
}
