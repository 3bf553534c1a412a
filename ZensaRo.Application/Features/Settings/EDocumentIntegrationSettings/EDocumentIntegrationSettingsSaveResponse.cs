/*
 * Result of an integration settings save, carrying a single success flag.
 */
namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationSettings
{
    public class EDocumentIntegrationSettingsSaveResponse
    {
        public bool IsSuccess { get; set; }
    }
}
