/*
 * Carries the outcome flag returned after a branch update succeeds.
 */
namespace ZensaRo.Application.Features.Company.Branch.UpdateBranch
{
    public class UpdateBranchResponse
    {
        public bool Updated { get; set; }
    }
}
