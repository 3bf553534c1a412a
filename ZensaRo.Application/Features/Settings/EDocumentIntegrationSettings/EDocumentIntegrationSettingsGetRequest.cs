/*
 * Loads the e-document integration settings for one user. It resolves the user name from the
 * request or the caller's claims, runs the p_ParametrelerKullanici stored procedure for the
 * E-Donusum module, and folds the returned rows into one case-insensitive name-to-value map, with
 * ShouldPreferParameterValue settling duplicate names. The map is then read into the response
 * through GetValue, GetFlag and GetValueWithFallback; the last one falls back to sections of the
 * legacy INI reader when the database value is blank. Any exception, a missing user included,
 * becomes a failed Response that carries the exception message instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationSettings;

/// <summary>
/// Kullanici is optional; when it is blank the handler takes the user name from the HTTP caller's
/// claims instead.
/// </summary>
public class EDocumentIntegrationSettingsGetRequest : IRequest<Response<EDocumentIntegrationSettingsGetResponse>>
{
    [JsonPropertyName("kullanici")]
    public string Kullanici { get; set; }
}

public class EDocumentIntegrationSettingsGetRequestHandler
    : IRequestHandler<EDocumentIntegrationSettingsGetRequest, Response<EDocumentIntegrationSettingsGetResponse>>
{
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly EDocumentIntegrationLegacyIniReader _legacyIniReader;
    private readonly EDocumentSecretKeyResolver _secretKeyResolver;
    private readonly IOptions<EDocumentIntegrationSecretKeyOptions> _secretKeyOptions;

    public EDocumentIntegrationSettingsGetRequestHandler(
        IHttpContextAccessor httpContextAccessor,
        IStoredProcedureRepository storedProcedureRepository,
        EDocumentIntegrationLegacyIniReader legacyIniReader,
        EDocumentSecretKeyResolver secretKeyResolver,
        IOptions<EDocumentIntegrationSecretKeyOptions> secretKeyOptions)
    {
        _httpContextAccessor = httpContextAccessor;
        _storedProcedureRepository = storedProcedureRepository;
        _legacyIniReader = legacyIniReader;
        _secretKeyResolver = secretKeyResolver;
        _secretKeyOptions = secretKeyOptions;
    }

    public async Task<Response<EDocumentIntegrationSettingsGetResponse>> Handle(
        EDocumentIntegrationSettingsGetRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            // Throws ArgumentException when neither the request nor the claims give a name; the
            // catch below turns that into a failed response.
            string kullanici = ResolveUserName(request.Kullanici, _httpContextAccessor);

            // Rows come back as column-name dictionaries. Modul is passed to the procedure, yet
            // each row is still filtered again by IsEDonusumRow.
            var parameterResult = await _storedProcedureRepository.ExecuteQueryDynamicAsync<Dictionary<string, object>>(
                "p_ParametrelerKullanici",
                new
                {
                    Kullanici = kullanici,
                    Modul = "E-Donusum"
                });

            // Keys are case-insensitive, so rows named secretkey and SecretKey count as duplicates
            // of one parameter.
            var knownParameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            foreach (var parameterRow in parameterResult.Data)
            {
                if (!IsEDonusumRow(parameterRow))
                {
                    continue;
                }

                if (!parameterRow.TryGetValue("ParametreAdi", out var parameterNameObj) || parameterNameObj == null)
                {
                    continue;
                }

                string parameterName = parameterNameObj.ToString();
                if (string.IsNullOrWhiteSpace(parameterName))
                {
                    continue;
                }

                parameterRow.TryGetValue("Deger", out var valueObj);
                // A missing or null Deger column becomes an empty string, which
                // ShouldPreferParameterValue treats as blank.
                string value = valueObj?.ToString() ?? string.Empty;

                // The first row for a name is always stored; a later duplicate replaces it only
                // when ShouldPreferParameterValue returns true.
                if (knownParameters.TryGetValue(parameterName, out var existingValue) &&
                    !ShouldPreferParameterValue(existingValue, value, parameterRow))
                {
                    continue;
                }

                knownParameters[parameterName] = value;
            }

            // The INI section name is the stored Entegrator trimmed, or EDM when that value is
            // missing or whitespace. EF_Entegrator below uses GetValue instead, so a stored value
            // of two spaces gives section EDM but an EF_Entegrator of two spaces.
            string entegrator = FirstNonEmpty(
                GetValue(knownParameters, "Entegrator"),
                "EDM");

            // Endpoints and the portal address fall back to the chosen integrator's section, while
            // SecretKey falls back to the EDM section whatever the integrator is.
            var sectionValues = _legacyIniReader.ReadSection(entegrator);
            var edmValues = _legacyIniReader.ReadSection("EDM");
            string secretKeyStored = GetValueWithFallback(knownParameters, edmValues, "SecretKey");

            var response = Response<EDocumentIntegrationSettingsGetResponse>.SuccessResult(
                new EDocumentIntegrationSettingsGetResponse
                {
                    Kullanici = kullanici,
                    EF_Entegrator = GetValue(knownParameters, "Entegrator", defaultValue: "EDM"),
                    EF_ServisAdresi = GetValue(knownParameters, "EF_ServisAdresi"),
                    EInvoiceEndpoint = GetValueWithFallback(knownParameters, sectionValues, "EFaturaEndpointAddress"),
                    EDispatchEndpoint = GetValueWithFallback(knownParameters, sectionValues, "EIrsaliyeEndpointAddress"),
                    EAdisyonEndpoint = GetValueWithFallback(knownParameters, sectionValues, "EAdisyonEndpointAddress"),
                    PortalAddress = GetValueWithFallback(knownParameters, sectionValues, "PortalAddress"),
                    SecretKey = _secretKeyResolver.ResolveForDisplayOrStorage(secretKeyStored, _secretKeyOptions.Value.DecryptForSettingsDisplay),
                    EF_FirmaKodu = GetValue(knownParameters, "FirmaKodu"),
                    EF_User = GetValue(knownParameters, "ApiKullaniciAdi"),
                    EF_Password = GetValue(knownParameters, "ApiSifre"),
                    PortalKullaniciAdi = GetValue(knownParameters, "PortalKullaniciAdi"),
                    PortalSifre = GetValue(knownParameters, "PortalSifre"),
                    DefaultEInvoiceSeries = GetValue(knownParameters, "VarsayilanEFaturaSeri"),
                    DefaultEArchiveSeries = GetValue(knownParameters, "VarsayilanEArsivSeri"),
                    DefaultEDispatchSeries = GetValue(knownParameters, "VarsayilanEIrsaliyeSeri"),
                    TaslakFiltrelemeBelgeGrubu1 = GetValue(knownParameters, "TaslakFiltrelemeBelgeGrubu1"),
                    TaslakFiltrelemeBelgeGrubu2 = GetValue(knownParameters, "TaslakFiltrelemeBelgeGrubu2"),
                    IrsaliyeBilgileriniGonderme = GetFlag(knownParameters, "IrsaliyeBilgileriniGonderme"),
                    StokAciklamaEkle = GetFlag(knownParameters, "StokAciklamaEkle"),
                    StokKodEkle = GetFlag(knownParameters, "StokKodEkle"),
                    StokAdiEkle = GetFlag(knownParameters, "StokAdiEkle"),
                    BarkodEkle = GetFlag(knownParameters, "BarkodEkle"),
                    SeriNoEkle = GetFlag(knownParameters, "SeriNoEkle"),
                    FaturaVadeTarihiEkle = GetFlag(knownParameters, "FaturaVadeTarihiEkle"),
                    VadeTarihEkle = GetFlag(knownParameters, "FaturaVadeTarihiEkle") || GetFlag(knownParameters, "VadeTarihEkle"),
                    CevrikAgirlik = GetFlag(knownParameters, "CevrikAgirlik"),
                    HassasMiktarliKilo = GetFlag(knownParameters, "HassasMiktarliKilo"),
                    CariBakiyeEkle = GetFlag(knownParameters, "CariBakiyeEkle"),
                    ZalnovelFaturaKes = GetFlag(knownParameters, "ZalnovelFaturaKes"),
                    TahsilatFisIrsaliyeBelgeGrubu2 = GetValue(knownParameters, "TahsilatFisIrsaliyeBelgeGrubu2"),
                    Parametreler = new Dictionary<string, string>(knownParameters, StringComparer.OrdinalIgnoreCase)
                });

            return response;
        }
        catch (Exception ex)
        {
            // Only the message is returned, after a fixed prefix; the exception type and stack
            // trace are dropped.
            return Response<EDocumentIntegrationSettingsGetResponse>.Fail(
                new[] { "Beklenmedik bir hata olustu: " + ex.Message });
        }
    }

    /// <summary>
    /// A non-blank request value wins and is trimmed. Otherwise the claims are tried in the order
    /// username, ClaimTypes.Name, Identity.Name, and the value found is returned untrimmed.
    /// </summary>
    private static string ResolveUserName(string requestUser, IHttpContextAccessor contextAccessor)
    {
        if (!string.IsNullOrWhiteSpace(requestUser))
        {
            return requestUser.Trim();
        }

        var user = contextAccessor.HttpContext?.User;
        // HttpContext can be null outside a request; every step is null-conditional, so that case
        // reaches the exception rather than a NullReferenceException.
        string username =
            user?.FindFirst("username")?.Value
            ?? user?.FindFirst(ClaimTypes.Name)?.Value
            ?? user?.Identity?.Name;

        if (!string.IsNullOrWhiteSpace(username))
        {
            return username;
        }

        throw new ArgumentException("Kullanici bilgisi bulunamadi. Istekte 'kullanici' query parametresi gonderiniz.");
    }

    /// <summary>
    /// Returns the first argument that is not null or whitespace, trimmed, or string.Empty when all
    /// are blank; for example, two spaces followed by EDM gives EDM.
    /// </summary>
    private static string FirstNonEmpty(params string[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value.Trim();
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// The default applies only when the key is absent; a stored empty or whitespace value is
    /// returned as it is.
    /// </summary>
    private static string GetValue(
        IReadOnlyDictionary<string, string> map,
        string key,
        string defaultValue = "")
    {
        return map.TryGetValue(key, out var value) ? value : defaultValue;
    }

    /// <summary>
    /// A blank database value defers to fallbackMap. The fallback value is returned untouched even
    /// when it is empty, and defaultValue is used only when the key is missing from both maps.
    /// Example: database SecretKey empty and INI SecretKey abc gives abc.
    /// </summary>
    private static string GetValueWithFallback(
        IReadOnlyDictionary<string, string> map,
        IReadOnlyDictionary<string, string> fallbackMap,
        string key,
        string defaultValue = "")
    {
        var primary = GetValue(map, key, defaultValue: "");
        if (!string.IsNullOrWhiteSpace(primary))
        {
            return primary;
        }

        return fallbackMap.TryGetValue(key, out var fallback) ? fallback : defaultValue;
    }

    /// <summary>
    /// A missing key gives false. Otherwise the result is true only for E or true in any case, or
    /// exactly 1, with no trimming, so e is true but " 1" and yes are false.
    /// </summary>
    private static bool GetFlag(IReadOnlyDictionary<string, string> map, string key)
    {
        if (!map.TryGetValue(key, out var rawValue))
        {
            return false;
        }

        return string.Equals(rawValue, "E", StringComparison.OrdinalIgnoreCase)
               || string.Equals(rawValue, "true", StringComparison.OrdinalIgnoreCase)
               || rawValue == "1";
    }

    /// <summary>
    /// A row passes when its Modul is absent, null, whitespace, or E-Donusum in any case; every
    /// other module is skipped.
    /// </summary>
    private static bool IsEDonusumRow(IReadOnlyDictionary<string, object> row)
    {
        if (!row.TryGetValue("Modul", out var moduleObj) || moduleObj == null)
        {
            // Eski SP davranisinda Modul bilgisi dönmeyebilir; geriye donuk uyum icin true.
            return true;
        }

        string module = moduleObj.ToString();
        return string.IsNullOrWhiteSpace(module)
               || string.Equals(module, "E-Donusum", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// When exactly one of the two values is blank, the non-blank one wins. When both are blank or
    /// both are filled, the incoming row wins only if it has a ParametreID column, whatever that
    /// column holds. Example: existing empty and incoming X gives true; existing A and incoming
    /// empty gives false.
    /// </summary>
    private static bool ShouldPreferParameterValue(
        string existing,
        string incoming,
        IReadOnlyDictionary<string, object> row)
    {
        bool isExistingEmpty = string.IsNullOrWhiteSpace(existing);
        bool isIncomingEmpty = string.IsNullOrWhiteSpace(incoming);
        if (isExistingEmpty != isIncomingEmpty)
        {
            return !isIncomingEmpty;
        }

        // Duplicate kayitlarda ParametreID bulunan satiri (muhtemel global satiri) ustun tut.
        return row.ContainsKey("ParametreID");
    }
}
