/*
 * UpdateUserRequestHandler sets Updated to true once changes are saved.
 */
namespace ZensaRo.Application.Features.User.UpdateUser;

public class UpdateUserResponse
{
    public bool Updated { get; set; }
}
