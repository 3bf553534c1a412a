/*
 * Outcome of a bank movement request; TransactionId stays null for cancel.
 */
namespace ZensaRo.Application.Features.Bank.BankTransactions;
public class BankTransactionsResponse
{
    public bool IsSuccess { get; set; }
    public string? Message { get; set; }
    public int? TransactionId { get; set; }
}
