/*
 * Result returned after a bank account deletion, echoing the requested ID.
 */
namespace ZensaRo.Application.Features.Bank.DeleteBankAccount;
public class DeleteBankAccountResponse
{
    public long? BankAccountId { get; set; }
    public string Message { get; set; }

    public bool? IsSuccess { get; set; }
}
