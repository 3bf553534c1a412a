/*
 * Asks the e-document provider about the tax or identity number given in vkn_or_tckn, passing the
 * session id and caller metadata with defaults. The handler resolves an invoice endpoint, calls
 * UserCheckAsync, and returns the provider's reply unparsed as raw XML, turning any exception into
 * a failed Response with its message.
 */
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Despatch;

public class EdmUserCheckRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    /// <summary>
    /// Required, and forwarded without any format check here.
    /// </summary>
    [JsonPropertyName("vkn_or_tckn")]
    public required string VknOrTckn { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    /// <summary>
    /// Defaults to the machine name at construction when host_name is omitted.
    /// </summary>
    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    /// <summary>
    /// Default reason naming this operation.
    /// </summary>
    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "UserCheck";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmUserCheckRequestHandler : IRequestHandler<EdmUserCheckRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmUserCheckRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmUserCheckRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Unlike the two dispatch handlers, this one resolves through ResolveInvoice, so an
            // omitted endpoint falls to the invoice-side rules.
            var endpoint = _endpointResolver.ResolveInvoice(request.Endpoint, "endpoint");
            var raw = await _client.UserCheckAsync(
                endpoint,
                request.SessionId,
                request.VknOrTckn,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

            // Any reply the client returns without throwing counts as success; its content is not
            // checked.
            return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
            {
                RawXml = raw
            });
        }
        catch (Exception ex)
        {
            // Cancellation and client errors are both reduced to the exception message.
            return Response<EdmSoapOperationResponse>.Fail(new[] { ex.Message });
        }
    }
}
