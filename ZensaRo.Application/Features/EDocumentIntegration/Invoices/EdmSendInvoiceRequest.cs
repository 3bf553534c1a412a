/*
 * Carries everything needed to send one invoice through the connector, answered with an
 * EdmSoapOperationResponse inside a Response wrapper. Only the session is required. The invoice
 * content can arrive in several encodings. Naming fields default to fixed values or to the
 * server's machine name, and the receiver fields may be null.
 */
using System.Text.Json.Serialization;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

public class EdmSendInvoiceRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    /// <summary>
    /// Because this property is required, System.Text.Json throws during deserialization if
    /// session_id is missing, and code that builds the object directly must set it.
    /// </summary>
    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    [JsonPropertyName("invoice_id")]
    public string InvoiceId { get; set; } = string.Empty;

    [JsonPropertyName("invoice_uuid")]
    public string InvoiceUuid { get; set; } = string.Empty;

    [JsonPropertyName("invoice_header_xml")]
    public string InvoiceHeaderXml { get; set; } = string.Empty;

    [JsonPropertyName("receiver_vkn")]
    public string? ReceiverVkn { get; set; }

    [JsonPropertyName("receiver_alias")]
    public string? ReceiverAlias { get; set; }

    /// <summary>
    /// The content may come as base64 here or as UBL XML, plain or base64, below. All three default
    /// to empty, and this type does not require any of them.
    /// </summary>
    [JsonPropertyName("content_base64")]
    public string ContentBase64 { get; set; } = string.Empty;

    [JsonPropertyName("ubl_xml")]
    public string UblXml { get; set; } = string.Empty;

    [JsonPropertyName("ubl_xml_base64")]
    public string UblXmlBase64 { get; set; } = string.Empty;

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "FLAP V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    /// <summary>
    /// This default is evaluated when the object is constructed, so a request that omits host_name
    /// carries the API server's machine name rather than the caller's.
    /// </summary>
    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "SendInvoice";

    [JsonPropertyName("source_invoice_no")]
    public string SourceInvoiceNo { get; set; } = string.Empty;

    [JsonPropertyName("source_counter_type")]
    public string SourceCounterType { get; set; } = string.Empty;

    [JsonPropertyName("source_counter_year")]
    public string SourceCounterYear { get; set; } = string.Empty;

    [JsonPropertyName("source_gib_seri")]
    public string SourceGibSeri { get; set; } = string.Empty;
}
