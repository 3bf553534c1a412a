/*
 * Picks the service address for invoice, dispatch or adisyon calls. A non-blank request value
 * wins, then the bound endpoint option, then the matching key from the ini reader's default
 * section. If all three are blank it throws, naming the request field and the options key, so
 * callers can report which setting is missing.
 */
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Infrastructure.Security;

namespace ZensaRo.Application.Features.EDocumentIntegration.Configuration;

public class EDocumentEndpointResolver
{
    private readonly EDocumentIntegrationEndpointOptions _endpointOptions;
    private readonly EDocumentIntegrationLegacyIniReader _legacyIniReader;

    public EDocumentEndpointResolver(
        EDocumentIntegrationEndpointOptions endpointOptions,
        EDocumentIntegrationLegacyIniReader legacyIniReader)
    {
        _endpointOptions = endpointOptions;
        _legacyIniReader = legacyIniReader;
    }

    /// <summary>
    /// The ini file is read on every call, even when a request value is given, because the argument
    /// is evaluated before Resolve runs.
    /// </summary>
    public string ResolveInvoice(string requestEndpoint, string fieldName = "endpoint") =>
        Resolve(
            requestEndpoint,
            _endpointOptions.EInvoice,
            _legacyIniReader.GetValue("EFaturaEndpointAddress"),
            fieldName,
            nameof(EDocumentIntegrationEndpointOptions.EInvoice));

    public string ResolveDispatch(string requestEndpoint, string fieldName = "endpoint") =>
        Resolve(
            requestEndpoint,
            _endpointOptions.EDispatch,
            _legacyIniReader.GetValue("EIrsaliyeEndpointAddress"),
            fieldName,
            nameof(EDocumentIntegrationEndpointOptions.EDispatch));

    public string ResolveAdisyon(string requestEndpoint, string fieldName = "endpoint") =>
        Resolve(
            requestEndpoint,
            _endpointOptions.EAdisyon,
            _legacyIniReader.GetValue("EAdisyonEndpointAddress"),
            fieldName,
            nameof(EDocumentIntegrationEndpointOptions.EAdisyon));

    private static string Resolve(
        string requestEndpoint,
        string configuredEndpoint,
        string legacyIniEndpoint,
        string fieldName,
        string configKey)
    {
        // Request and option values are returned untrimmed, while the reader has already trimmed
        // the ini value. Example: blank request, blank option and an ini address give the ini
        // address.
        var resolved =
            !string.IsNullOrWhiteSpace(requestEndpoint) ? requestEndpoint :
            !string.IsNullOrWhiteSpace(configuredEndpoint) ? configuredEndpoint :
            legacyIniEndpoint;

        if (string.IsNullOrWhiteSpace(resolved))
        {
            throw new InvalidOperationException(
                $"Missing endpoint for '{fieldName}'. Provide it in request or configure '{EDocumentIntegrationEndpointOptions.SectionName}:{configKey}'.");
        }

        return resolved;
    }
}
