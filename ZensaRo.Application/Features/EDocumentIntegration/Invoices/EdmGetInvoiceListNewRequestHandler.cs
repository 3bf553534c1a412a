/*
 * Works like the plain invoice-list query but calls the client's GetInvoiceListNewAsync operation.
 * The handler resolves the invoice endpoint, passes the filter and identification fields straight
 * through, and returns the service's reply text untouched inside a success Response. Nothing is
 * validated or parsed here. Any failure during endpoint resolution or the call becomes a failed
 * Response that carries only the exception message.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class EdmGetInvoiceListNewRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    [JsonPropertyName("direction")]
    public string? Direction { get; set; }

    [JsonPropertyName("start_date")]
    public string? StartDate { get; set; }

    [JsonPropertyName("end_date")]
    public string? EndDate { get; set; }

    [JsonPropertyName("sender")]
    public string? Sender { get; set; }

    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("is_archived")]
    public string? IsArchived { get; set; }

    [JsonPropertyName("connector_status_description")]
    public string? ConnectorStatusDescription { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    /// <summary>
    /// The default Reason names this operation. Callers may override it in JSON, and whatever value
    /// arrives is sent to the service as is.
    /// </summary>
    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "GetInvoiceListNew";

    /// <summary>
    /// Defaults to false when omitted. The flag is only forwarded, and this handler stores the
    /// reply as RawXml without decompressing it.
    /// </summary>
    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmGetInvoiceListNewRequestHandler : IRequestHandler<EdmGetInvoiceListNewRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmGetInvoiceListNewRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmGetInvoiceListNewRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Resolution sits inside the try block, so a failure to find an endpoint comes back as
            // a failed Response, not as an exception.
            var endpoint = _endpointResolver.ResolveInvoice(request.Endpoint, "endpoint");
            var rawXml = await _client.GetInvoiceListNewAsync(
                endpoint,
                request.SessionId,
                request.Direction,
                request.StartDate,
                request.EndDate,
                request.Sender,
                request.Id,
                request.IsArchived,
                request.ConnectorStatusDescription,
                request.ApplicationName,
                request.ChannelName,
                request.HostName,
                request.Reason,
                request.Compressed,
                cancellationToken);

            // The success result carries only RawXml. Status codes or faults inside the XML are
            // not inspected, so an error reported by the service can still arrive as a success.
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
