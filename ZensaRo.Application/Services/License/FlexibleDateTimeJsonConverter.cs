/*
 * Reads a nullable DateTime from JSON without failing on its value. Null, blank and unreadable
 * strings become null, while readable strings are tried against fixed formats and then general
 * invariant parsing. Positive integers are read as Unix time. Zone-less strings are taken as UTC
 * and every result is returned as UTC; writing emits the round-trip "o" format or a JSON null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Services.License;

/// <summary>
/// Lisans sunucusu expireDate alanını ISO, "yyyy-MM-dd HH:mm:ss", Unix saniye/ms veya boş/null dönebilir.
/// Esnek parse ile her durumda null veya DateTime dönülür.
/// </summary>
public sealed class FlexibleDateTimeJsonConverter : JsonConverter<DateTime?>
{
    /// <summary>
    /// The first matching format wins. Because "dd/MM/yyyy" comes before "MM/dd/yyyy", a slash date
    /// whose first two parts are both 12 or less is read day first.
    /// </summary>
    private static readonly string[] Formats = new[]
    {
        "o", "yyyy-MM-ddTHH:mm:ss.FFFFFFFZ", "yyyy-MM-ddTHH:mm:ssZ", "yyyy-MM-ddTHH:mm:ss",
        "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy",
        "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy", "MM/dd/yyyy HH:mm:ss", "MM/dd/yyyy"
    };

    public override DateTime? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType == JsonTokenType.Null)
            return null;

        if (reader.TokenType == JsonTokenType.String)
        {
            var s = reader.GetString();
            if (string.IsNullOrWhiteSpace(s))
                return null;
            if (DateTime.TryParseExact(s, Formats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out var dtExact))
                return dtExact;
            // Reached only when no exact format matched. A string that still fails falls through
            // to the number test, fails that too, and ends as null.
            if (DateTime.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out var dt))
                return dt;
        }

        if (reader.TokenType == JsonTokenType.Number && reader.TryGetInt64(out var ms))
        {
            // Values above one trillion are milliseconds: 1_700_000_000_000 is read as
            // milliseconds and 1_700_000_000 as seconds. Zero and negative numbers give null.
            if (ms > 1_000_000_000_000)
                return DateTimeOffset.FromUnixTimeMilliseconds(ms).UtcDateTime;
            if (ms > 0)
                return DateTimeOffset.FromUnixTimeSeconds(ms).UtcDateTime;
        }

        return null;
    }

    public override void Write(Utf8JsonWriter writer, DateTime? value, JsonSerializerOptions options)
    {
        if (value.HasValue)
            writer.WriteStringValue(value.Value.ToString("o"));
        else
            writer.WriteNullValue();
    }
}
