/*
 * Cancels an invoice through the e-document service. The handler resolves the invoice endpoint,
 * passes the required invoice id, the optional uuid and the identification fields to the client,
 * and returns its XML reply in a success Response. Any exception is turned into a failed Response
 * that carries its message.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class EdmInvoiceCancelRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    [JsonPropertyName("invoice_id")]
    public required string InvoiceId { get; set; }

    /// <summary>
    /// Optional. When the JSON leaves out uuid, the client receives null along with the required
    /// invoice id.
    /// </summary>
    [JsonPropertyName("uuid")]
    public string? Uuid { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "InvoiceCancel";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmInvoiceCancelRequestHandler : IRequestHandler<EdmInvoiceCancelRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmInvoiceCancelRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmInvoiceCancelRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var endpoint = _endpointResolver.ResolveInvoice(request.Endpoint, "endpoint");
            // Uuid follows InvoiceId in the argument list. Both are strings, so their order must
            // match the client's parameter list.
            var rawXml = await _client.InvoiceCancelAsync(
                endpoint,
                request.SessionId,
                request.InvoiceId,
                request.Uuid,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

            // A success Response only means the call returned. Whether the cancellation was
            // accepted has to be read from RawXml.
            return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
            {
                RawXml = rawXml
            });
        }
        catch (Exception ex)
        {
            // Cancellation of the token is also caught here and reported as a failure message.
            return Response<EdmSoapOperationResponse>.Fail(ex.Message);
        }
    }
}
