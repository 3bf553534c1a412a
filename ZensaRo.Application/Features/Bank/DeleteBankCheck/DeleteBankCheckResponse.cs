/*
 * Result of a cheque account delete: echoed ID, confirmation text and success flag.
 */
namespace ZensaRo.Application.Features.Bank.DeleteBankCheck
{
    public class DeleteBankCheckResponse
    {
        public long? BankCheckAccountId { get; set; }

        public string Message { get; set; }

        public bool? IsSuccess { get; set; }

    }
}
