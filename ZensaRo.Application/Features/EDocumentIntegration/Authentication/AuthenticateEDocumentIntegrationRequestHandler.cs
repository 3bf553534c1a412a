/*
 * Opens e-document service sessions for invoice, dispatch and adisyon. It loads the user's stored
 * E-Donusum settings and reads two legacy ini sections: one named by the chosen integrator and the
 * EDM section. For each value it takes the first non-blank source, with database settings ahead of
 * ini and bound options between them for credentials. The invoice login is mandatory, while
 * dispatch and adisyon logins run only when an endpoint is found and their errors are swallowed.
 * Every error is returned as a failed response, never thrown.
 */
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;

namespace ZensaRo.Application.Features.EDocumentIntegration.Authentication;

public class AuthenticateEDocumentIntegrationRequestHandler : IRequestHandler<AuthenticateEDocumentIntegrationRequest, Response<AuthenticateEDocumentIntegrationResponse>>
{
    // EDM oturum açma isteğinde kullanılan sabit SOAP header değerleri.
    private const string EdmApplicationName = "NOVA V3";
    private const string EdmChannelName = "NOVA SOFT";
    private const string EdmReason = "NOVA SOFT";
    /// <summary>
    /// Last-resort host name, used only when neither the user settings nor the integrator ini
    /// section supply a host name.
    /// </summary>
    private const string EdmHostName = "HOST-EDMBİLİŞİM-DEFAULT";

    private readonly IEDocumentAuthenticationClient _authClient;
    private readonly EDocumentEndpointResolver _endpointResolver;
    private readonly IOptions<EDocumentIntegrationCredentialOptions> _credentialOptions;
    private readonly EDocumentIntegrationLegacyIniReader _legacyIniReader;
    private readonly EDocumentSecretKeyResolver _secretKeyResolver;
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _httpContextAccessor;

    public AuthenticateEDocumentIntegrationRequestHandler(
        IEDocumentAuthenticationClient authClient,
        EDocumentEndpointResolver endpointResolver,
        IOptions<EDocumentIntegrationCredentialOptions> credentialOptions,
        EDocumentIntegrationLegacyIniReader legacyIniReader,
        EDocumentSecretKeyResolver secretKeyResolver,
        IStoredProcedureRepository storedProcedureRepository,
        IHttpContextAccessor httpContextAccessor)
    {
        _authClient = authClient;
        _endpointResolver = endpointResolver;
        _credentialOptions = credentialOptions;
        _legacyIniReader = legacyIniReader;
        _secretKeyResolver = secretKeyResolver;
        _storedProcedureRepository = storedProcedureRepository;
        _httpContextAccessor = httpContextAccessor;
    }

    public async Task<Response<AuthenticateEDocumentIntegrationResponse>> Handle(AuthenticateEDocumentIntegrationRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The map ignores case, so the lookups below match whatever the casing of the stored
            // names; with no user, the map is empty and every value comes from options or ini.
            var settings = await LoadUserSettingsAsync(request.Kullanici);
            // Entegrator picks the ini section that supplies endpoints, user name and password,
            // for example a value X reads section [X]; blank means EDM. The secret key still comes
            // from the EDM section read on the next line.
            var integratorType = FirstNonEmpty(Get(settings, "Entegrator"), "EDM");
            var edmIni = _legacyIniReader.ReadSection(integratorType);
            var edmSection = _legacyIniReader.ReadSection("EDM");

            // Order is the database EFaturaEndpointAddress, then the shared EF_ServisAdresi, then
            // the integrator ini; if all are blank the resolver tries bound options and its
            // default ini section, then throws naming e_invoice_endpoint.
            var eInvoiceEndpoint = _endpointResolver.ResolveInvoice(
                FirstNonEmpty(
                    Get(settings, "EFaturaEndpointAddress"),
                    Get(settings, "EF_ServisAdresi"),
                    Get(edmIni, "EFaturaEndpointAddress")),
                "e_invoice_endpoint");

            var configured = _credentialOptions.Value;

            // These endpoints bypass the resolver, so an empty result only skips that login
            // instead of failing. A user with only EF_ServisAdresi set sends all three logins to
            // that one address.
            var eDispatchEndpoint = FirstNonEmpty(
                Get(settings, "EIrsaliyeEndpointAddress"),
                Get(settings, "EF_ServisAdresi"),
                Get(edmIni, "EIrsaliyeEndpointAddress"));

            var eAdisyonEndpoint = FirstNonEmpty(
                Get(settings, "EAdisyonEndpointAddress"),
                Get(settings, "EF_ServisAdresi"),
                Get(edmIni, "EAdisyonEndpointAddress"));

            // A credential blank in the database, the options and the ini throws, and the message
            // names both the JSON field and the options key to set.
            var userName = ResolveRequiredValue(
                Get(settings, "ApiKullaniciAdi"),
                configured.UserName,
                Get(edmIni, "ApiKullaniciAdi"),
                "user_name",
                nameof(EDocumentIntegrationCredentialOptions.UserName));

            var password = ResolveRequiredValue(
                Get(settings, "ApiSifre"),
                configured.Password,
                Get(edmIni, "ApiSifre"),
                "password",
                nameof(EDocumentIntegrationCredentialOptions.Password));

            // Read from the EDM section whatever integrator was picked above.
            var secretKeyRaw = ResolveRequiredValue(
                Get(settings, "SecretKey"),
                configured.SecretKey,
                Get(edmSection, "SecretKey"),
                "secret_key",
                nameof(EDocumentIntegrationCredentialOptions.SecretKey));

            // A plain GUID passes through; a long Base64 value is decrypted, and an empty result
            // or decryption error throws, which fails the whole call.
            var secretKey = _secretKeyResolver.ResolveForEdmLogin(secretKeyRaw);

            // Header değerleri sabittir; HostName kullanıcı ayarlarından veya ini'den gelebilir.
            var applicationName = EdmApplicationName;
            var channelName = EdmChannelName;
            // User settings win over ini, and the constant is used only when every earlier source
            // is blank.
            var hostName = FirstNonEmpty(
                Get(settings, "HostName"),
                Get(settings, "HOSTNAME"),
                Get(edmIni, "HostName"),
                Get(edmIni, "HOSTNAME"),
                EdmHostName);
            var reason = EdmReason;

            string eInvoiceSession;
            try
            {
                // Compression is always off for logins, whatever the request's Compressed value
                // is.
                eInvoiceSession = await _authClient.LoginEInvoiceAsync(
                    eInvoiceEndpoint,
                    userName,
                    password,
                    secretKey,
                    applicationName,
                    channelName,
                    hostName,
                    reason,
                    false,
                    cancellationToken);
            }
            catch (Exception ex)
            {
                // The endpoint is added to the message so the failure text shows which address was
                // tried; the outer catch then adds its own prefix.
                throw new InvalidOperationException(
                    $"e-Invoice login failed. Endpoint: {eInvoiceEndpoint}. {ex.Message}", ex);
            }

            // Stays null in the response when the endpoint is blank or the login throws.
            string? eDispatchSession = null;
            if (!string.IsNullOrWhiteSpace(eDispatchEndpoint))
            {
                try
                {
                    eDispatchSession = await _authClient.LoginEDispatchAsync(
                        eDispatchEndpoint,
                        userName,
                        password,
                        secretKey,
                        applicationName,
                        channelName,
                        hostName,
                        reason,
                        false,
                        cancellationToken);
                }
                catch
                {
                    // Dispatch endpoint may be optional in certain environments.
                }
            }

            string? eAdisyonSession = null;
            if (!string.IsNullOrWhiteSpace(eAdisyonEndpoint))
            {
                try
                {
                    // This login sends only the endpoint, user name and password; the secret key
                    // and header values are not used.
                    eAdisyonSession = await _authClient.LoginEAdisyonAsync(
                        eAdisyonEndpoint,
                        userName,
                        password,
                        cancellationToken);
                }
                catch
                {
                    // e-Adisyon may be optional in certain environments.
                }
            }

            // Example: invoice login succeeds, no dispatch endpoint, adisyon login throws, giving
            // success with EInvoiceSessionId set and the other two ids null.
            return Response<AuthenticateEDocumentIntegrationResponse>.SuccessResult(new AuthenticateEDocumentIntegrationResponse
            {
                EInvoiceSessionId = eInvoiceSession,
                EDispatchSessionId = eDispatchSession,
                EAdisyonSessionId = eAdisyonSession
            });
        }
        catch (Exception ex)
        {
            // Missing credentials, secret key errors and invoice login failures all end here as a
            // failed response.
            return Response<AuthenticateEDocumentIntegrationResponse>.Fail($"EDM authentication failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Reads the user's parameter rows for module E-Donusum into a case-insensitive map from name
    /// to value. Rows with no non-blank ParametreAdi are skipped, a missing or null Deger becomes
    /// empty, and a repeated name keeps the value of the last row.
    /// </summary>
    private async Task<IReadOnlyDictionary<string, string>> LoadUserSettingsAsync(string? requestUser)
    {
        // If neither the request nor the claims give a user name, no database call is made.
        var userName = ResolveOptionalUserName(requestUser, _httpContextAccessor);
        if (string.IsNullOrWhiteSpace(userName))
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        var result = await _storedProcedureRepository.ExecuteQueryDynamicAsync<Dictionary<string, object>>(
            "p_ParametrelerKullanici",
            new { Kullanici = userName, Modul = "E-Donusum" });

        var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var row in result.Data)
        {
            if (!row.TryGetValue("ParametreAdi", out var key) || key is null)
            {
                continue;
            }

            var keyText = key.ToString();
            if (string.IsNullOrWhiteSpace(keyText))
            {
                continue;
            }

            row.TryGetValue("Deger", out var rawValue);
            values[keyText] = rawValue?.ToString() ?? string.Empty;
        }

        return values;
    }

    /// <summary>
    /// The request value wins, trimmed. Otherwise the username claim is tried, then the standard
    /// name claim, then the identity name. A claim that is present but empty ends the chain and
    /// gives null, because ?? skips only nulls.
    /// </summary>
    private static string? ResolveOptionalUserName(string? requestUser, IHttpContextAccessor contextAccessor)
    {
        if (!string.IsNullOrWhiteSpace(requestUser))
        {
            return requestUser.Trim();
        }

        var principal = contextAccessor.HttpContext?.User;
        var fromClaim =
            principal?.FindFirst("username")?.Value ??
            principal?.FindFirst(System.Security.Claims.ClaimTypes.Name)?.Value ??
            principal?.Identity?.Name;

        return !string.IsNullOrWhiteSpace(fromClaim) ? fromClaim.Trim() : null;
    }

    /// <summary>
    /// A missing key and a blank value both give an empty string, so lookups can be chained through
    /// FirstNonEmpty without null checks.
    /// </summary>
    private static string Get(IReadOnlyDictionary<string, string> settings, string key)
    {
        return settings.TryGetValue(key, out var value)
            ? NormalizeValue(value)
            : string.Empty;
    }

    /// <summary>
    /// Returns the first argument that is still non-blank after normalizing, trimmed, or empty if
    /// there is none; for example ("  ", "string", " a ") gives "a".
    /// </summary>
    private static string FirstNonEmpty(params string?[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                var normalized = NormalizeValue(value);
                if (!string.IsNullOrWhiteSpace(normalized))
                {
                    return normalized;
                }
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// The literal word string in any casing counts as unset, so the next source in a chain is
    /// tried.
    /// </summary>
    private static string NormalizeValue(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        var text = value.Trim();
        return string.Equals(text, "string", StringComparison.OrdinalIgnoreCase)
            ? string.Empty
            : text;
    }

    /// <summary>
    /// Sources are tried in this order: settings, bound options, ini. fieldName and configKey only
    /// build the error message that points at what to configure.
    /// </summary>
    private static string ResolveRequiredValue(
        string? settingsValue,
        string? configuredValue,
        string? iniValue,
        string fieldName,
        string configKey)
    {
        var resolved = FirstNonEmpty(settingsValue, configuredValue, iniValue);
        if (string.IsNullOrWhiteSpace(resolved))
        {
            throw new InvalidOperationException(
                $"Missing value for '{fieldName}'. Configure DB (p_ParametrelerKullanici/Modul=E-Donusum), '{EDocumentIntegrationCredentialOptions.SectionName}:{configKey}' or legacy ini.");
        }

        return resolved;
    }
}
