/*
 * Bound credentials, used when the user's database settings are blank and ahead of the legacy ini;
 * empty means unset.
 */
namespace ZensaRo.Application.Features.EDocumentIntegration.Configuration;

public class EDocumentIntegrationCredentialOptions
{
    public const string SectionName = "EDocumentIntegration:Credentials";

    public string UserName { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public string SecretKey { get; set; } = string.Empty;
}
