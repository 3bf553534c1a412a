/*
 * A registered user of p_Kullanicilar: display name and username.
 */
namespace ZensaRo.Application.Models.User.Dtos;

public class RegisteredUserDto
{
    public string? Name { get; set; }
    public string? Username { get; set; }
}
