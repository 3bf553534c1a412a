/*
 * Result of a bank account save: the new account ID, a message and a success flag.
 */
namespace ZensaRo.Application.Features.Bank.CreateBankAccount
{
    public class CreateBankAccountResponse
    {
        public long? BankAccountId { get; set; }
        public string Message { get;set; }
        public bool? IsSuccess { get;set; }
    }
}
