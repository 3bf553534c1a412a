/*
 * Checks one invoice number against the e-document service. The handler resolves the invoice
 * endpoint, sends the session, the invoice id and the caller-identification fields, and wraps the
 * returned XML in a success Response. Any exception becomes a failed Response that holds only its
 * message.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class EdmCheckInvoiceNoRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    /// <summary>
    /// Both session_id and invoice_id are required, so deserialization fails when either is
    /// missing. An empty string still passes, because nothing here checks the content.
    /// </summary>
    [JsonPropertyName("invoice_id")]
    public required string InvoiceId { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    /// <summary>
    /// Reason defaults to the operation name and is sent along with the other identification
    /// fields.
    /// </summary>
    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "CheckInvoiceNo";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmCheckInvoiceNoRequestHandler : IRequestHandler<EdmCheckInvoiceNoRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmCheckInvoiceNoRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmCheckInvoiceNoRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var endpoint = _endpointResolver.ResolveInvoice(request.Endpoint, "endpoint");
            // The handler does not interpret the outcome, so the caller must read the check result
            // from the returned XML.
            var rawXml = await _client.CheckInvoiceNoAsync(
                endpoint,
                request.SessionId,
                request.InvoiceId,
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
            // A cancelled token also ends up here and is reported as a failure message instead of
            // being rethrown.
            return Response<EdmSoapOperationResponse>.Fail(ex.Message);
        }
    }
}
