/*
 * Result body with a success flag, a message, and the saved transaction id or -1.
 */
namespace ZensaRo.Application.Features.Bank.CheckNoteTransactions;

public class CheckNoteTransactionsResponse
{
    public bool IsSuccess { get; set; }
    public string Message { get; set; }
    public int? TransactionId { get; set; }
}
