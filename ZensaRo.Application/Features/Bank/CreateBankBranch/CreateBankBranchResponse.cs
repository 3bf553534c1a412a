/*
 * Result of a branch save: the new branch ID, a message and a success flag.
 */
namespace ZensaRo.Application.Features.Bank.CreateBankBranch
{
    public class CreateBankBranchResponse
    {
        public long? BankBranchId { get; set; }
        public string Message { get; set; }
        public bool? IsSuccess { get; set; }
    }
   
}
