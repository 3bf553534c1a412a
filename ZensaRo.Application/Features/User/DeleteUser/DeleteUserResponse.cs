/*
 * Reports the outcome; the handler only ever sets Deleted to true.
 */
namespace ZensaRo.Application.Features.User.DeleteUser;

public class DeleteUserResponse
{
    public bool Deleted { get; set; }
}
