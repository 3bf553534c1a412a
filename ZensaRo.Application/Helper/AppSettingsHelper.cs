/*
 * Changes one value inside a JSON settings file and writes the file back. The file is parsed into
 * nested dictionaries, the colon-separated key path is walked, missing objects are created along
 * the way, and the leaf is set. The whole tree is then serialized with indentation and replaces
 * the file, so the file's original formatting is not kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace ZensaRo.Application.Helper
{
    public static class AppSettingsHelper
    {
        
        public static void SaveAppSetting(string keyPath, object value, string filePath = "appsettings.json")
        {
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"File '{filePath}' not found.");

            var json = File.ReadAllText(filePath);
            // JsonDocument.Parse with default options rejects comments and trailing commas, so a
            // file that has them throws here.
            using var doc = JsonDocument.Parse(json);
            
            var dict = JsonElementToDictionary(doc.RootElement);
            // Empty segments are dropped: "Logging::Level" becomes ["Logging", "Level"]. An empty
            // path gives no keys, and SetValue then throws at keys[0].
            var keys = keyPath.Split(':', StringSplitOptions.RemoveEmptyEntries);
            SetValue(dict, keys, 0, value);

            var updatedJson = JsonSerializer.Serialize(dict, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(filePath, updatedJson);
        }

        /// <summary>
        /// The value is always a string, so "5" is written as the JSON string "5", not as a number.
        /// </summary>
        public static void SaveDevAppSetting(string keyPath, string value, string filePath = "appsettings.Development.json")
        {
            if (!File.Exists(filePath))
                throw new FileNotFoundException($"File '{filePath}' not found.");

            var json = File.ReadAllText(filePath);
            using var doc = JsonDocument.Parse(json);

            var dict = JsonElementToDictionary(doc.RootElement);
            var keys = keyPath.Split(':', StringSplitOptions.RemoveEmptyEntries);
            SetValue(dict, keys, 0, value);

            var updatedJson = JsonSerializer.Serialize(dict, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(filePath, updatedJson);
        }

        /// <summary>
        /// The element must be a JSON object, because EnumerateObject throws for any other kind.
        /// This also applies to the file's root.
        /// </summary>
        private static Dictionary<string, object?> JsonElementToDictionary(JsonElement element)
        {
            var dict = new Dictionary<string, object?>();
            foreach (var prop in element.EnumerateObject())
            {
                dict[prop.Name] = JsonElementToObject(prop.Value);
            }
            return dict;
        }

        private static object? JsonElementToObject(JsonElement element)
        {
            return element.ValueKind switch
            {
                JsonValueKind.Object => JsonElementToDictionary(element),
                JsonValueKind.Array => element.EnumerateArray().Select(JsonElementToObject).ToList(),
                JsonValueKind.String => element.GetString(),
                JsonValueKind.Number => element.TryGetInt64(out var l) ? (object)l : element.GetDouble(),
                JsonValueKind.True => true,
                JsonValueKind.False => false,
                JsonValueKind.Null => null,
                _ => null
            };
        }

        private static void SetValue(Dictionary<string, object?> dict, string[] keys, int index, object? value)
        {
            var key = keys[index];
            if (index == keys.Length - 1)
            {
                dict[key] = value;
            }
            else
            {
                // An intermediate key that is missing or null becomes a new empty object.
                if (!dict.ContainsKey(key) || dict[key] == null)
                    dict[key] = new Dictionary<string, object?>();

                // An existing string, number or array on the path is replaced by an empty object,
                // and its old content is lost.
                if (dict[key] is not Dictionary<string, object?> nestedDict)
                {
                    nestedDict = new Dictionary<string, object?>();
                    dict[key] = nestedDict;
                }

                SetValue(nestedDict, keys, index + 1, value);
            }
        }
        
    }
}
