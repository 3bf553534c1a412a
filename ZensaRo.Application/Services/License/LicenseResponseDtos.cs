/*
 * Shapes of the licensing service's JSON replies for System.Text.Json: a token reply, an envelope
 * carrying encrypted data, and the license status with its optional data block. Each property maps
 * to a camelCase key through JsonPropertyName.
 */
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Services.License;

internal sealed class TokenResponseDto
{
    [JsonPropertyName("isSuccess")]
    public bool IsSuccess { get; set; }

    [JsonPropertyName("data")]
    public TokenDataDto? Data { get; set; }
}

internal sealed class TokenDataDto
{
    [JsonPropertyName("token")]
    public string? Token { get; set; }
}

internal sealed class EncryptedLicenseResponseDto
{
    [JsonPropertyName("encryptedData")]
    public string? EncryptedData { get; set; }
}

internal sealed class LicenseStatusResponseDto
{
    [JsonPropertyName("isSuccess")]
    public bool IsSuccess { get; set; }

    [JsonPropertyName("message")]
    public string? Message { get; set; }

    [JsonPropertyName("data")]
    public LicenseStatusDataDto? Data { get; set; }
}

internal sealed class LicenseStatusDataDto
{
    [JsonPropertyName("licenseId")]
    public int? LicenseId { get; set; }

    [JsonPropertyName("licenseCode")]
    public string? LicenseCode { get; set; }

    /// <summary>
    /// Goes through FlexibleDateTimeJsonConverter, so an unexpected value reads as null instead of
    /// failing the whole reply.
    /// </summary>
    [JsonPropertyName("expireDate")]
    [JsonConverter(typeof(FlexibleDateTimeJsonConverter))]
    public DateTime? ExpireDate { get; set; }

    [JsonPropertyName("isActive")]
    public bool? IsActive { get; set; }

    [JsonPropertyName("isLocked")]
    public bool? IsLocked { get; set; }

    [JsonPropertyName("isExpired")]
    public bool? IsExpired { get; set; }

    [JsonPropertyName("success")]
    public bool? Success { get; set; }

    [JsonPropertyName("message")]
    public string? Message { get; set; }
}
