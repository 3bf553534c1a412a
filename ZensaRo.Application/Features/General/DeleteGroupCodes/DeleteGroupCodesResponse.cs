/*
 * Returns the ID of the group code whose deletion was requested.
 */
namespace ZensaRo.Application.Features.General.DeleteGroupCodes;

public class DeleteGroupCodesResponse
{
    public int GroupID { get; set; }

}
