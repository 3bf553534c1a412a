/*
 * Result of a credit card account delete: echoed ID, confirmation text and success flag.
 */
namespace ZensaRo.Application.Features.Bank.DeleteBankCreditCard
{
    public class DeleteBankCreditCardResponse
    {
        public long? BankCreditCardAccountId { get; set; }

        public string Message { get; set; }

        public bool? IsSuccess { get; set; }

    }
}
