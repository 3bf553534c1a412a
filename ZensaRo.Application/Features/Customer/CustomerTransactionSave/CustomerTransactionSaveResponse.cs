/*
 * Carries the save outcome to the caller: success flag, message, saved ledger id and reference
 * number.
 */
namespace ZensaRo.Application.Features.Customer.CustomerTransactionSave
{
    public class CustomerTransactionSaveResponse
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public int? TransactionId { get; set; }
        public string RefNo { get; set; }
    }
}
