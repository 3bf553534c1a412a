/*
 * Result of a POS account delete: echoed ID, confirmation message and success flag.
 */
namespace ZensaRo.Application.Features.Bank.DeleteBankPOS
{
    public class DeleteBankPOSResponse
    {
        public long? BankPOSAccountId { get; set; }

        public string Message { get; set; }

        public bool? IsSuccess { get; set; }

    }
}
