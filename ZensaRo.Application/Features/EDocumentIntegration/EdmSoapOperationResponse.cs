using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration;

/// <summary>
/// Generic EDM SOAP operation response for Send* methods.
/// </summary>
public class EdmSoapOperationResponse
{
    /// <summary>
    /// Raw SOAP XML response returned from the connector.
    /// </summary>
    [JsonPropertyName("raw_xml")]
    public string RawXml { get; set; } = string.Empty;

    /// <summary>
    /// Send invoice rule flag that ensures uuid is accepted by the provider.
    /// Parsed from inner return XML in the form:
    /// &lt;belge uuid='18a88e40-8598-410e-94ec-facee086c82f'&gt;11&lt;/belge&gt;
    /// </summary>
    [JsonPropertyName("send_invoice_accepted_by_uuid_rule")]
    public bool? SendInvoiceAcceptedByUuidRule { get; set; }

    /// <summary>
    /// UUID parsed from inner return XML attribute belge/@uuid.
    /// </summary>
    [JsonPropertyName("parsed_uuid")]
    public string? ParsedUuid { get; set; }

    /// <summary>
    /// Human-readable operation message.
    /// </summary>
    [JsonPropertyName("message")]
    public string? Message { get; set; }

    /// <summary>
    /// Indicates whether DB update was applied.
    /// </summary>
    [JsonPropertyName("db_update_applied")]
    public bool? DbUpdateApplied { get; set; }
}
