/*
 * Reads the key-value pairs of one section of the legacy ini file into a case-insensitive
 * dictionary. Each call resolves the path and rereads the file, so nothing is cached and edits are
 * seen on the next call. A disabled option, a blank path or a missing file gives an empty
 * dictionary, which callers treat as having no values.
 */
using ZensaRo.Application.Interfaces;
using Microsoft.Extensions.Options;

namespace ZensaRo.Application.Features.EDocumentIntegration.Configuration;

public class EDocumentIntegrationLegacyIniReader
{
    private readonly IOptions<EDocumentIntegrationLegacyIniOptions> _options;
    private readonly IEDocumentContentRootProvider _contentRootProvider;

    public EDocumentIntegrationLegacyIniReader(
        IOptions<EDocumentIntegrationLegacyIniOptions> options,
        IEDocumentContentRootProvider contentRootProvider)
    {
        _options = options;
        _contentRootProvider = contentRootProvider;
    }

    public IReadOnlyDictionary<string, string> ReadSection(string? sectionNameOverride = null)
    {
        var settings = _options.Value;
        var iniFilePath = ResolveFilePath(settings);
        if (!settings.Enabled || string.IsNullOrWhiteSpace(iniFilePath) || !File.Exists(iniFilePath))
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        // An override, such as an integrator name, replaces the configured section name; both are
        // trimmed before the case-insensitive comparison.
        var requestedSection = string.IsNullOrWhiteSpace(sectionNameOverride)
            ? settings.SectionNameInFile.Trim()
            : sectionNameOverride.Trim();

        var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var inTargetSection = false;

        // Lines are streamed. A header line toggles whether the lines after it are collected, so a
        // section that appears twice is merged and a later key overwrites an earlier one.
        foreach (var raw in File.ReadLines(iniFilePath))
        {
            var line = raw.Trim();
            if (string.IsNullOrWhiteSpace(line) || line.StartsWith(';') || line.StartsWith('#'))
            {
                continue;
            }

            if (line.StartsWith('[') && line.EndsWith(']'))
            {
                var name = line[1..^1].Trim();
                inTargetSection = name.Equals(requestedSection, StringComparison.OrdinalIgnoreCase);
                continue;
            }

            if (!inTargetSection)
            {
                continue;
            }

            // Lines with no = or that start with = are skipped. Only the first = splits the line,
            // so a value may contain = itself; for example "Key = a=b" gives key Key and value
            // "a=b".
            var separatorIndex = line.IndexOf('=');
            if (separatorIndex <= 0)
            {
                continue;
            }

            var key = line[..separatorIndex].Trim();
            var value = line[(separatorIndex + 1)..].Trim();

            if (key.Length == 0)
            {
                continue;
            }

            values[key] = value;
        }

        return values;
    }

    /// <summary>
    /// A missing key or an unreadable file gives an empty string, never null.
    /// </summary>
    public string GetValue(string key, string? sectionNameOverride = null)
    {
        var values = ReadSection(sectionNameOverride);
        return values.TryGetValue(key, out var value) ? value : string.Empty;
    }

    /// <summary>API ile aynı kök dizinden çözümlenen BasicHttpsBindings.ini yolu (publish dahil).</summary>
    public string ResolveIniFilePath() => ResolveFilePath(_options.Value);

    /// <summary>
    /// Rooted paths are used as given. In relative paths / is changed to the platform separator,
    /// and the path is tried under the content root, then under the base directory.
    /// </summary>
    private string ResolveFilePath(EDocumentIntegrationLegacyIniOptions settings)
    {
        var configured = settings.FilePath?.Trim();
        if (string.IsNullOrWhiteSpace(configured))
        {
            return string.Empty;
        }

        // Mutlak yol verilmişse olduğu gibi kullan
        if (Path.IsPathRooted(configured))
        {
            return configured;
        }

        // 1) ContentRootPath — appsettings.json ile aynı klasör.
        var contentRootCandidate = Path.Combine(_contentRootProvider.GetContentRootPath(),
            configured.Replace('/', Path.DirectorySeparatorChar));

        // The existence check lets a file that sits only next to the binaries still be found by
        // the next step.
        if (File.Exists(contentRootCandidate))
        {
            return contentRootCandidate;
        }

        // 2) AppContext.BaseDirectory — uygulama binary dizinine fallback.
        var baseDirectory = AppContext.BaseDirectory;
        if (!string.IsNullOrWhiteSpace(baseDirectory))
        {
            var baseDirCandidate = Path.Combine(baseDirectory,
                configured.Replace('/', Path.DirectorySeparatorChar));

            if (File.Exists(baseDirCandidate))
            {
                return baseDirCandidate;
            }
        }

        // Hiçbiri yoksa son path'i contentRoot üzerinden dön
        return contentRootCandidate;
    }
}
