/*
 * Result shape for a user's authorization: echoed user, company and branch plus module-to-flag
 * pairs, all starting empty.
 */
namespace ZensaRo.Application.Features.Authority.GetUserAuthorization;

public class GetUserAuthorizationResponse
{
    public string User { get; set; } = string.Empty;
    public string Company { get; set; } = string.Empty;
    public string Branch { get; set; } = string.Empty;
    public Dictionary<string, bool> Permissions { get; set; } = new();
}
