/*
 * Archives a single invoice through the e-document service. The handler resolves the invoice
 * endpoint, forwards the session, the archive action, the invoice id and the identification
 * fields, and returns the service's XML reply in a success Response. Failures of any kind come
 * back as a failed Response with the exception message.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Features.EDocumentIntegration.Configuration;
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class EdmArchiveInvoiceRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    /// <summary>
    /// ArchiveAction is a required free string passed through unchanged. The handler does not limit
    /// it to particular values.
    /// </summary>
    [JsonPropertyName("archive_action")]
    public required string ArchiveAction { get; set; }

    [JsonPropertyName("invoice_id")]
    public required string InvoiceId { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "ArchiveInvoice";

    /// <summary>
    /// False unless the JSON sets it, and only forwarded to the client.
    /// </summary>
    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}

public class EdmArchiveInvoiceRequestHandler : IRequestHandler<EdmArchiveInvoiceRequest, Response<EdmSoapOperationResponse>>
{
    private readonly IEDocumentOperationsClient _client;
    private readonly EDocumentEndpointResolver _endpointResolver;

    public EdmArchiveInvoiceRequestHandler(
        IEDocumentOperationsClient client,
        EDocumentEndpointResolver endpointResolver)
    {
        _client = client;
        _endpointResolver = endpointResolver;
    }

    public async Task<Response<EdmSoapOperationResponse>> Handle(EdmArchiveInvoiceRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var endpoint = _endpointResolver.ResolveInvoice(request.Endpoint, "endpoint");
            // ArchiveAction comes before InvoiceId in the argument list. Both are strings, so the
            // compiler would not catch them being swapped.
            var rawXml = await _client.ArchiveInvoiceAsync(
                endpoint,
                request.SessionId,
                request.ArchiveAction,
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
            // Catching Exception means cancellation and endpoint-resolution errors are reported
            // the same way as failures of the service.
            return Response<EdmSoapOperationResponse>.Fail(ex.Message);
        }
    }
}
