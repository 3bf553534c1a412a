/*
 * Returns the ID produced when a new group code is saved.
 */
namespace ZensaRo.Application.Features.General.CreateGroupCodes;

public class CreateGroupCodesResponse
{
    public int GroupID { get; set; }

}
