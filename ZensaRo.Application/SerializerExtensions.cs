/*
 * Serializes any object to indented camelCase JSON using one shared settings instance.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZensaRo.Application;

public static class SerializerExtensions
{
    /// <summary>
    /// Built once and reused by every ToJson call; null properties are left out and reference loops
    /// are skipped instead of throwing.
    /// </summary>
    private static readonly JsonSerializerSettings Settings = new()
    {
        ContractResolver = new DefaultContractResolver
        {
            NamingStrategy = new CamelCaseNamingStrategy()
        },
        Formatting = Formatting.Indented,
        NullValueHandling = NullValueHandling.Ignore,
        ConstructorHandling = Newtonsoft.Json.ConstructorHandling.AllowNonPublicDefaultConstructor,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
    };

    public static string ToJson(this object value) => JsonConvert.SerializeObject(value, Settings);
}
