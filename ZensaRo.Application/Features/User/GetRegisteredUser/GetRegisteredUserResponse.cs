/*
 * Wraps the list of registered users' names and usernames.
 */
using ZensaRo.Application.Models.User.Dtos;
namespace ZensaRo.Application.Features.User.GetRegisteredUser;

public class GetRegisteredUserResponse
{
    public List<RegisteredUserDto> Data { get; set; }
}
