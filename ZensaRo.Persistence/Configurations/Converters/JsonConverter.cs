/*
 * Holds Newtonsoft.Json settings for a value converter that stores values of type T as strings.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZensaRo.Persistence.Configurations.Converters;
public class JsonConverter<T> : ValueConverter<T, string>
{
    public JsonConverter() : base(
        v => JsonConvert.SerializeObject(v, DefaultSettings),
        v => JsonConvert.DeserializeObject<T>(v, DefaultSettings))
    {
    }

    /// <summary>
    /// Builds a new settings object on every read, with snake_case member names, indented output,
    /// nulls written out, non-public default constructors allowed, and reference loops skipped.
    /// </summary>
    static JsonSerializerSettings DefaultSettings => new JsonSerializerSettings
    {
        ContractResolver = new DefaultContractResolver
        {
            NamingStrategy = new SnakeCaseNamingStrategy()
        },
        Formatting = Formatting.Indented,
        NullValueHandling = NullValueHandling.Include,
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
    };
}
