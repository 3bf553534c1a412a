/*
 * Accepts a JSON-bound invoice-list query, resolves the invoice service endpoint, hands every
 * filter field unchanged to the e-document client and wraps the reply text in a success Response.
 * The request carries optional filters and caller-identification fields that take defaults when
 * the JSON leaves them out. The handler never parses the XML and turns any exception into a failed
 * Response.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class EdmGetInvoiceListRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    /// <summary>
    /// Marked required, so System.Text.Json rejects a payload without session_id and C#
    /// initializers must set it. The filters below are optional and are sent as null when absent.
    /// </summary>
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

    /// <summary>
    /// These identification defaults apply when the property is missing from the JSON. HostName
    /// reads Environment.MachineName each time a request object is constructed.
    /// </summary>
    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "GetInvoiceList";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmGetInvoiceListRequestHandler : IRequestHandler<EdmGetInvoiceListRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmGetInvoiceListRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmGetInvoiceListRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var endpoint = _endpointResolver.ResolveInvoice(request.Endpoint, "endpoint");
            // The arguments are positional and most are nullable strings, so swapping two of them
            // still compiles. Their order must match the client method's parameter list.
            var rawXml = await _client.GetInvoiceListAsync(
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

            return Response<EdmSoapOperationResponse>.SuccessResult(new EdmSoapOperationResponse
            {
                RawXml = rawXml
            });
        }
        catch (Exception ex)
        {
            // Every exception, including cancellation through the token, is reduced to its message
            // in a failed Response and is not passed on to the caller.
            return Response<EdmSoapOperationResponse>.Fail(ex.Message);
        }
    }
}
