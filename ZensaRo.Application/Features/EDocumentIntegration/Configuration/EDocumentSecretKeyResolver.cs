/*
 * Turns a configured secret key into the plain value used at login. A value shaped like a GUID
 * passes through. When decryption is on, a value of 32 or more characters that decodes as Base64
 * is treated as AES ciphertext and decrypted with the shared secret from options. The login path
 * throws on empty input, undecryptable text or an empty result, and the display path falls back to
 * the trimmed input on any error.
 */
using Microsoft.Extensions.Options;
using System.Text.RegularExpressions;
using ZensaRo.Infrastructure.Security;

namespace ZensaRo.Application.Features.EDocumentIntegration.Configuration;

public class EDocumentSecretKeyResolver
{
    /// <summary>
    /// Matches only the hyphenated 8-4-4-4-12 hex form without braces; callers trim the input
    /// first.
    /// </summary>
    private static readonly Regex GuidPattern = new(
        @"^[0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12}$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private readonly EDocumentIntegrationSecretKeyOptions _options;

    public EDocumentSecretKeyResolver(IOptions<EDocumentIntegrationSecretKeyOptions> options)
    {
        _options = options.Value;
    }

    /// <summary>EDM SOAP Login için düz secret key (GUID) döndürür.</summary>
    public string ResolveForEdmLogin(string rawValue)
    {
        if (string.IsNullOrWhiteSpace(rawValue))
        {
            throw new ArgumentException("SecretKey değeri boş.");
        }

        return ResolveInternal(rawValue.Trim(), requireDecrypt: true);
    }

    /// <summary>Ayarlar/Config sayfasında önizleme — çözülebilirse GUID döner.</summary>
    public string ResolveForDisplayOrStorage(string rawValue, bool decryptEnabled)
    {
        if (string.IsNullOrWhiteSpace(rawValue))
        {
            return string.Empty;
        }

        // Decryption is tried only when both the caller's flag and the DecryptLegacyIni option are
        // on.
        if (!decryptEnabled || !_options.DecryptLegacyIni)
        {
            return rawValue.Trim();
        }

        try
        {
            return ResolveInternal(rawValue.Trim(), requireDecrypt: false);
        }
        catch
        {
            return rawValue.Trim();
        }
    }

    private string ResolveInternal(string trimmed, bool requireDecrypt)
    {
        if (IsPlainGuid(trimmed))
        {
            return trimmed;
        }

        // With decryption off, the login path refuses text that looks encrypted instead of sending
        // it; other non-GUID text is returned trimmed.
        if (!_options.DecryptLegacyIni)
        {
            if (requireDecrypt && LooksLikeLegacyCipher(trimmed))
            {
                throw new InvalidOperationException(
                    "SecretKey şifreli görünüyor ancak EDocumentIntegration:SecretKey:DecryptLegacyIni kapalı. Ayarları açın veya düz GUID kullanın.");
            }

            return trimmed;
        }

        if (!LooksLikeLegacyCipher(trimmed))
        {
            return trimmed;
        }

        try
        {
            // A blank shared secret option falls back to a built-in default.
            var sharedSecret = string.IsNullOrWhiteSpace(_options.EdmSharedSecret)
                ? "CHANGE_ME_EDM_SHARED_SECRET"
                : _options.EdmSharedSecret.Trim();

            var plain = Crypto.SifreyiCozAES(trimmed, sharedSecret);
            if (string.IsNullOrWhiteSpace(plain))
            {
                throw new InvalidOperationException("SecretKey AES çözümü boş sonuç döndü.");
            }

            return plain.Trim();
        }
        catch (Exception ex) when (ex is FormatException or System.Security.Cryptography.CryptographicException or SystemException)
        {
            // The empty-result exception above is itself a SystemException, so it is rewrapped
            // here too; the original is kept as the inner exception.
            throw new InvalidOperationException(
                "BasicHttpsBindings.ini [EDM] SecretKey çözülemedi. Değerin SifreleAES(..., 'CHANGE_ME_EDM_SHARED_SECRET') ile üretildiğinden emin olun.",
                ex);
        }
    }

    private static bool IsPlainGuid(string value) => GuidPattern.IsMatch(value);

    /// <summary>
    /// Needs at least 32 characters so that short text which happens to be valid Base64 is not
    /// taken for ciphertext; a GUID is excluded explicitly.
    /// </summary>
    private static bool LooksLikeLegacyCipher(string value)
    {
        if (value.Length < 32 || IsPlainGuid(value))
        {
            return false;
        }

        try
        {
            _ = Convert.FromBase64String(value);
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
    }
}
