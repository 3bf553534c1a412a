/*
 * Sends a buyer's commercial response for one or more invoices through the e-document client's
 * server-signed operation. The request binds a SOAP action, a status string, the invoice ids and
 * optional descriptions. The handler resolves the invoice endpoint, forwards them all unchanged,
 * and returns the raw XML reply in a success Response, or a failed Response with the exception
 * message.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class EdmSendInvoiceCommercialResponseRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    /// <summary>
    /// SoapAction and Status are free strings chosen by the caller. The handler neither checks them
    /// against allowed values nor derives one from the other.
    /// </summary>
    [JsonPropertyName("soap_action")]
    public required string SoapAction { get; set; }

    [JsonPropertyName("status")]
    public required string Status { get; set; }

    /// <summary>
    /// Required only means the key must be present. An empty list is accepted here and passed to
    /// the client unchecked.
    /// </summary>
    [JsonPropertyName("invoice_ids")]
    public required List<string> InvoiceIds { get; set; }

    /// <summary>
    /// Optional and sent as null when omitted. This handler does not require its count to match
    /// InvoiceIds.
    /// </summary>
    [JsonPropertyName("descriptions")]
    public List<string>? Descriptions { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "SendInvoiceResponseWithServerSign";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmSendInvoiceCommercialResponseRequestHandler : IRequestHandler<EdmSendInvoiceCommercialResponseRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmSendInvoiceCommercialResponseRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmSendInvoiceCommercialResponseRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var endpoint = _endpointResolver.ResolveInvoice(request.Endpoint, "endpoint");
            // This positional call has several strings next to each other. Keep the order aligned
            // with the client's signature, because swapping SoapAction and Status would still
            // compile.
            var rawXml = await _client.SendInvoiceResponseWithServerSignAsync(
                endpoint,
                request.SessionId,
                request.SoapAction,
                request.Status,
                request.InvoiceIds,
                request.Descriptions,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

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
