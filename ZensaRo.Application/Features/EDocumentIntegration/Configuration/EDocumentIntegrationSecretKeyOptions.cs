namespace ZensaRo.Application.Features.EDocumentIntegration.Configuration;

/// <summary>
/// BasicHttpsBindings.ini [EDM] SecretKey alanı Crypto.SifreleAES ile şifrelenmiş gelebilir.
/// </summary>
public class EDocumentIntegrationSecretKeyOptions
{
    public const string SectionName = "EDocumentIntegration:SecretKey";

    /// <summary>Sessionaç çağrısından önce legacy şifreli SecretKey'i çözer.</summary>
    public bool DecryptLegacyIni { get; set; } = true;

    /// <summary>BasicHttpsBindings.ini SifreleAES paylaşım anahtarı.</summary>
    public string EdmSharedSecret { get; set; } = "CHANGE_ME_EDM_SHARED_SECRET";

    /// <summary>Ayarlar sayfasında INI önizlemesinde düz GUID gösterir.</summary>
    public bool DecryptForSettingsDisplay { get; set; } = true;

    /// <summary>Kaydederken INI'den gelen şifreli SecretKey alanını düz metne çözer.</summary>
    public bool DecryptWhenSavingFromIni { get; set; } = true;
}
