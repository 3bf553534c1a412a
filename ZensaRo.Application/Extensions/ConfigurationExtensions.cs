/*
 * Returns the configuration value for a key; only a missing (null) value throws
 * ArgumentNullException, and an empty string is returned as is.
 */
using Microsoft.Extensions.Configuration;

namespace ZensaRo.Application.Extensions
{
    public static class ConfigurationExtensions
    {
        public static string GetConfigurationValue(this IConfiguration configuration, string key)
        {
            return configuration[key] ?? throw new ArgumentNullException($"Configuration value for '{key}' is not set.");
        }
    }
}
