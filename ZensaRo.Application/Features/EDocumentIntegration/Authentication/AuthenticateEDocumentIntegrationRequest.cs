/*
 * Input for opening e-document service sessions. Of its properties, the handler reads only
 * Kullanici, which picks the user whose stored settings supply endpoints and credentials. The
 * endpoint, credential and header properties stay in the JSON contract with snake_case names and
 * defaults.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Authentication;

public class AuthenticateEDocumentIntegrationRequest : IRequest<Response<AuthenticateEDocumentIntegrationResponse>>
{
    /// <summary>
    /// DB ayar kullanıcısı (p_ParametrelerKullanici Kullanici). Boşsa JWT kullanıcı adı kullanılır.
    /// </summary>
    [JsonPropertyName("kullanici")]
    public string? Kullanici { get; set; }

    [JsonPropertyName("e_invoice_endpoint")]
    public string? EInvoiceEndpoint { get; set; }

    [JsonPropertyName("e_dispatch_endpoint")]
    public string? EDispatchEndpoint { get; set; }

    [JsonPropertyName("e_adisyon_endpoint")]
    public string? EAdisyonEndpoint { get; set; }

    [JsonPropertyName("user_name")]
    public string? UserName { get; set; }

    [JsonPropertyName("password")]
    public string? Password { get; set; }

    [JsonPropertyName("secret_key")]
    public string? SecretKey { get; set; }

    [JsonPropertyName("application_name")]
    public string ApplicationName { get; set; } = "NOVA V3";

    [JsonPropertyName("channel_name")]
    public string ChannelName { get; set; } = "API";

    [JsonPropertyName("host_name")]
    public string HostName { get; set; } = Environment.MachineName;

    /// <summary>
    /// Unlike the other header fields, Reason is nullable, but it still defaults to a non-empty
    /// text.
    /// </summary>
    [JsonPropertyName("reason")]
    public string? Reason { get; set; } = "Session initialization";

    [JsonPropertyName("compressed")]
    public bool Compressed { get; set; } = false;
}
