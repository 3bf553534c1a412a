/*
 * Result of a branch delete: echoed ID, confirmation text and success flag.
 */
namespace ZensaRo.Application.Features.Bank.DeleteBankBranch
{
    public class DeleteBankBranchResponse
    {
        public long? BankBranchId { get; set; }

        public string Message { get; set; }

        public bool? IsSuccess { get; set; }

    }
}
