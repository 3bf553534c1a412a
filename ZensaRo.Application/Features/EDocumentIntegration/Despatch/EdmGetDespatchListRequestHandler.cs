/*
 * Relays a dispatch-note list query to the e-document provider. The request carries a session id,
 * an optional date range and direction, and caller metadata with defaults. The handler resolves
 * the dispatch endpoint, passes everything to GetDespatchListAsync, and returns the provider's
 * reply untouched as raw XML, turning any exception into a failed Response holding only its
 * message.
 */
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Despatch;

public class EdmGetDespatchListRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    /// <summary>
    /// Optional; handed to ResolveDispatch exactly as received.
    /// </summary>
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    /// <summary>
    /// required makes object initialisers set it, and System.Text.Json rejects a payload without
    /// session_id.
    /// </summary>
    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    /// <summary>
    /// Dates stay strings and reach the client without parsing or validation here.
    /// </summary>
    [JsonPropertyName("start_date")]
    public string? StartDate { get; set; }

    [JsonPropertyName("end_date")]
    public string? EndDate { get; set; }

    [JsonPropertyName("direction")]
    public string? Direction { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    /// <summary>
    /// Evaluated when the object is created, so a request that omits host_name carries the server's
    /// machine name.
    /// </summary>
    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "GetDespatchList";

    /// <summary>
    /// False when the field is omitted.
    /// </summary>
    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmGetDespatchListRequestHandler : IRequestHandler<EdmGetDespatchListRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmGetDespatchListRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmGetDespatchListRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Dispatch endpoints use ResolveDispatch; the second argument is the JSON field name
            // of the value being resolved.
            var endpoint = _endpointResolver.ResolveDispatch(request.Endpoint, "endpoint");
            var raw = await _client.GetDespatchListAsync(
                endpoint,
                request.SessionId,
                request.StartDate,
                request.EndDate,
                request.Direction,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

            // Any reply the client returns without throwing is reported as success; its content is
            // not inspected here.
            return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
            {
                RawXml = raw
            });
        }
        catch (Exception ex)
        {
            // Catches all exceptions, cancellation included, and keeps only the message.
            return Response<EdmSoapOperationResponse>.Fail(new[] { ex.Message });
        }
    }
}
