/*
 * Queries the credit balance for a session. The handler resolves the invoice endpoint, calls the
 * client with just the session and the caller-identification fields, and wraps the raw XML reply
 * in a success Response. Any exception becomes a failed Response with only its message, so callers
 * never see the exception itself.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class EdmGetBalanceRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    /// <summary>
    /// This is the only required input. Everything else has a default, so a payload with just
    /// session_id is enough.
    /// </summary>
    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "GetBalance";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmGetBalanceRequestHandler : IRequestHandler<EdmGetBalanceRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmGetBalanceRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmGetBalanceRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The balance request uses the same invoice endpoint resolution as the other
            // operations. It sits inside the try, so resolution failures become failed Responses.
            var endpoint = _endpointResolver.ResolveInvoice(request.Endpoint, "endpoint");
            var rawXml = await _client.GetBalanceAsync(
                endpoint,
                request.SessionId,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

            // The balance figure is not extracted, so callers must parse it from RawXml.
            return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
            {
                RawXml = rawXml
            });
        }
        catch (Exception ex)
        {
            return Response<EdmSoapOperationResponse>.Fail(ex.Message);
        }
    }
}
