/*
 * Request message, sent through MediatR, for fetching adisyon records from the e-document service;
 * the reply is raw XML. JSON property names are snake_case, and unset header fields fall back to
 * fixed texts and the local machine name.
 */
using System.Text.Json.Serialization;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.EDocumentIntegration.Adisyon;

public class EdmGetAdisyonRequest : IRequest<Response<EdmSoapOperationResponse>>
{
    /// <summary>
    /// When null or blank, the handler's resolver takes the endpoint from bound options or the
    /// legacy ini file instead.
    /// </summary>
    [JsonPropertyName("endpoint")]
    public string? Endpoint { get; set; }

    [JsonPropertyName("session_id")]
    public required string SessionId { get; set; }

    [JsonPropertyName("start_date")]
    public string? StartDate { get; set; }

    [JsonPropertyName("end_date")]
    public string? EndDate { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "NOVA V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    [JsonPropertyName("reason")]
    public string Reason { get; set; } = "GetAdisyon";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; }
}
