/*
 * Carries the outcome flag returned after a branch deletion succeeds.
 */
namespace ZensaRo.Application.Features.Company.Branch.DeleteBranch
{
    public class DeleteBranchResponse
    {
        public bool Deleted { get; set; }
    }
}
