/*
 * Pairs a display name with a username, both optional.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class RegisteredUserFatDto
    {
        public string? Name { get; set; }
        public string? Username { get; set; }
    }
}
