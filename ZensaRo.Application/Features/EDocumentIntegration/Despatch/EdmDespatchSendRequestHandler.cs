/*
 * Sends one dispatch note to the e-document provider. The request names the session, the note's id
 * and UUID and its base64 content, plus caller metadata with defaults. The handler resolves the
 * dispatch endpoint, forwards every field to DespatchSendAsync in order, and wraps the provider's
 * raw XML reply in a Response, so any thrown error becomes a failed result with its message.
 */
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Despatch;

public class EdmDespatchSendRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    /// <summary>
    /// Id, UUID and content are all required, so deserialising a payload missing any of them throws
    /// before the handler runs.
    /// </summary>
    [JsonPropertyName("despatch_id")]
    public required string DespatchId { get; set; }

    [JsonPropertyName("despatch_uuid")]
    public required string DespatchUuid { get; set; }

    /// <summary>
    /// Passed on as the text received; no decoding or size check happens in this handler.
    /// </summary>
    [JsonPropertyName("content_base64")]
    public required string ContentBase64 { get; set; }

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
    /// Each request type carries its own default reason naming the operation.
    /// </summary>
    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "DespatchSend";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmDespatchSendRequestHandler : IRequestHandler<EdmDespatchSendRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmDespatchSendRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmDespatchSendRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Uses the same dispatch resolver as the list query.
            var endpoint = _endpointResolver.ResolveDispatch(request.Endpoint, "endpoint");
            var raw = await _client.DespatchSendAsync(
                endpoint,
                request.SessionId,
                request.DespatchId,
                request.DespatchUuid,
                request.ContentBase64,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

            // The reply is returned unparsed; success here only means the client call did not
            // throw.
            return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
            {
                RawXml = raw
            });
        }
        catch (Exception ex)
        {
            // Cancellation and client errors alike end here, reduced to the exception message.
            return Response<EdmSoapOperationResponse>.Fail(new[] { ex.Message });
        }
    }
}
