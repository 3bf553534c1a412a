/*
 * The result of resolving a connector status, serialized with snake_case names. The strings
 * default to empty and the flags to false, so no field is ever null.
 */
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.EDocumentIntegration.Status;

public class ResolveEdmConnectorStatusResponse
{
    [JsonPropertyName("status_key")]
    public string StatusKey { get; set; } = string.Empty;

    [JsonPropertyName("meaning")]
    public string Meaning { get; set; } = string.Empty;

    [JsonPropertyName("is_terminal")]
    public bool IsTerminal { get; set; }

    [JsonPropertyName("requires_polling")]
    public bool RequiresPolling { get; set; }

    [JsonPropertyName("recommended_action")]
    public string RecommendedAction { get; set; } = string.Empty;
}
