/*
 * Returns the id assigned to the newly created branch record.
 */
namespace ZensaRo.Application.Features.Company.Branch.CreateBranch;

public class CreateBranchResponse
{
    public int SubelerID { get; set; }
}
