/*
 * Switches MVC's JSON handling to Newtonsoft.Json, with one shared set of serializer settings for
 * request and response bodies.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace ZensaRo.API;

public static class MvcBuilderExtensions
{
    public static IMvcBuilder AddJson(this IMvcBuilder services)
    {
        services.AddNewtonsoftJson(options =>
        {
            // Property names are snake_case in both directions, so FirstName is written and read
            // as first_name.
            options.SerializerSettings.ContractResolver = new DefaultContractResolver
            {
                NamingStrategy = new SnakeCaseNamingStrategy(),

            };
            options.SerializerSettings.Formatting = Newtonsoft.Json.Formatting.Indented;
            // Null properties are still written, enums appear by name, and a reference back to an
            // object that is already being written is skipped instead of throwing.
            options.SerializerSettings.NullValueHandling = NullValueHandling.Include;
            options.SerializerSettings.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
            options.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            options.SerializerSettings.Converters.Add(new StringEnumConverter());
        });
        return services;
    }
}
