/*
 * Settings for finding and reading the legacy ini file; the reader treats a false Enabled, a blank
 * path or a missing file as having no values.
 */
namespace ZensaRo.Application.Features.EDocumentIntegration.Configuration;

public class EDocumentIntegrationLegacyIniOptions
{
    public const string SectionName = "EDocumentIntegration:LegacyIni";
    public const string EdmSecretKeySectionName = "EDM";

    public bool Enabled { get; set; } = true;

    public string FilePath { get; set; } = @"Settings\BasicHttpsBindings.ini";

    public string SectionNameInFile { get; set; } = "EDM";
}
