/*
 * Request message for uploading one adisyon to the e-document service, with its content given as a
 * Base64 string. Session, id and content are required when deserializing, and the header fields
 * default as in the fetch request.
 */
using System.Text.Json.Serialization;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.EDocumentIntegration.Adisyon;

public class EdmSendAdisyonRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    [JsonPropertyName("adisyon_id")]
    public required string AdisyonId { get; set; }

    /// <summary>
    /// Passed to the client as is; nothing in this type checks that the text is valid Base64.
    /// </summary>
    [JsonPropertyName("content_base64")]
    public required string ContentBase64 { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "NOVA V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "SendAdisyon";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}
