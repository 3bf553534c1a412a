/*
 * Returns the database ID of the newly created user.
 */
namespace ZensaRo.Application.Features.User.CreateUser;

public class CreateUserResponse
{
    public int Id { get; set; }
}
