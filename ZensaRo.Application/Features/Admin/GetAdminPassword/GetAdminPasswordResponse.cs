/*
 * Holds the password returned by the handler; it starts as an empty string.
 */
namespace ZensaRo.Application.Features.Admin.GetAdminPassword
{
    public class GetAdminPasswordResponse
    {
        public string Password { get; set; } = string.Empty;
    }
}
