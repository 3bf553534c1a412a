/*
 * Talks to the reporting web API to look up licences and to list, create and update branches.
 * Configuration is loaded lazily from a JSON file beside the executable on the first call that
 * needs it, filling the base URL, the API key and one shared HttpClient. Every public method
 * checks its input and the base URL first. On a missing configuration, a non-success status or an
 * exception, it logs the cause and returns null or an empty list instead of throwing.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using ZensaRo.Api.Log;

namespace ZensaRo.Option.Classes;

public static class RaporlamaApiClient
{
    /// <summary>
    /// One client serves all calls; its timeout and API key header are set once during
    /// configuration.
    /// </summary>
    private static readonly HttpClient _httpClient = new();
    /// <summary>
    /// Case-insensitive matching lets response property names in any letter case bind to the DTO
    /// properties.
    /// </summary>
    private static readonly JsonSerializerOptions _serializerOptions = new()
    {
        PropertyNameCaseInsensitive = true
    };

    /// <summary>
    /// Set only after a fully successful load, so a missing or bad file is read again on every
    /// later call.
    /// </summary>
    private static bool _isConfigured;
    private static string? _baseUrl;
    private static string? _apiKey;

    private static string ConfigFilePath =>
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings", "raporlamaapi.json");

    private static void EnsureConfigured()
    {
        if (_isConfigured)
            return;

        try
        {
            if (!File.Exists(ConfigFilePath))
            {
                Logger.Write("[RaporlamaApi] Yapılandırma dosyası bulunamadı: " + ConfigFilePath);
                return;
            }

            var json = File.ReadAllText(ConfigFilePath);
            var root = JsonSerializer.Deserialize<RaporlamaApiConfigRoot>(json, _serializerOptions);
            if (root?.RaporlamaApi == null)
            {
                Logger.Write("[RaporlamaApi] raporlamaapi.json okunamadı veya RaporlamaApi bölümü eksik.");
                return;
            }

            _baseUrl = root.RaporlamaApi.BaseUrl?.TrimEnd('/');
            _apiKey = root.RaporlamaApi.ApiKey;
            if (string.IsNullOrWhiteSpace(_baseUrl))
            {
                Logger.Write("[RaporlamaApi] BaseUrl tanımlı değil.");
                return;
            }
            // Set before any request is sent, since HttpClient rejects Timeout changes after it
            // has started a request.
            _httpClient.Timeout = TimeSpan.FromSeconds(30);
            if (!string.IsNullOrWhiteSpace(_apiKey))
            {
                // Removing first keeps a single X-Api-Key value if this code runs more than once.
                _httpClient.DefaultRequestHeaders.Remove("X-Api-Key");
                _httpClient.DefaultRequestHeaders.Add("X-Api-Key", _apiKey);
            }

            _isConfigured = true;
            Logger.Write("[RaporlamaApi] Yapılandırma yüklendi: " + _baseUrl);
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
        }
    }

    /// <summary>
    /// Triggers the lazy load; true only when a base URL is known.
    /// </summary>
    private static bool HasValidBaseUrl()
    {
        EnsureConfigured();
        return !string.IsNullOrWhiteSpace(_baseUrl);
    }

    public static async Task<LicenseDto?> GetLicenseByCodeAsync(string licenseCode)
    {
        if (string.IsNullOrWhiteSpace(licenseCode))
            return null;
        if (!HasValidBaseUrl())
            return null;

        try
        {
            var url = _baseUrl + "/api/License/code/" + licenseCode;
            var response = await _httpClient.GetAsync(url).ConfigureAwait(false);
            // A non-success status, such as an unknown code, returns null just like a network
            // failure, so callers cannot tell the two apart.
            if (!response.IsSuccessStatusCode)
            {
                Logger.Write($"[RaporlamaApi] Lisans sorgusu başarısız. Kod: {response.StatusCode}");
                return null;
            }

            var result = await response.Content.ReadFromJsonAsync<LicenseDto>(_serializerOptions).ConfigureAwait(false);
            return result;
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            return null;
        }
    }

    public static async Task<List<BranchDto>> GetBranchesByLicenseIdAsync(string licenseId)
    {
        // The same empty list is returned for blank input, missing configuration, errors and a
        // null body, so callers never receive null.
        var result = new List<BranchDto>();
        if (string.IsNullOrWhiteSpace(licenseId))
            return result;
        if (!HasValidBaseUrl())
            return result;

        try
        {
            var url = _baseUrl + "/api/Branch/license/" + licenseId;
            var response = await _httpClient.GetAsync(url).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                Logger.Write($"[RaporlamaApi] Branch listesi alınamadı. Kod: {response.StatusCode}");
                return result;
            }

            var list = await response.Content.ReadFromJsonAsync<List<BranchDto>>(_serializerOptions).ConfigureAwait(false);
            return list ?? result;
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            return result;
        }
    }

    public static async Task<BranchDto?> CreateBranchAsync(BranchDto branch)
    {
        if (branch == null)
            return null;
        if (!HasValidBaseUrl())
            return null;

        try
        {
            var url = _baseUrl + "/api/Branch";
            // The request body is written with the library's default web JSON options, not
            // _serializerOptions; the branch returned by the API is read back.
            var response = await _httpClient.PostAsJsonAsync(url, branch).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                Logger.Write($"[RaporlamaApi] Branch oluşturma başarısız. Kod: {response.StatusCode}");
                return null;
            }

            var created = await response.Content.ReadFromJsonAsync<BranchDto>(_serializerOptions).ConfigureAwait(false);
            return created;
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            return null;
        }
    }

    public static async Task<BranchDto?> UpdateBranchAsync(BranchDto branch)
    {
        // An Id is required because it forms the last URL segment.
        if (branch == null || string.IsNullOrWhiteSpace(branch.Id))
            return null;
        if (!HasValidBaseUrl())
            return null;

        try
        {
            var url = _baseUrl + "/api/Branch/" + branch.Id;
            var response = await _httpClient.PutAsJsonAsync(url, branch).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                Logger.Write($"[RaporlamaApi] Branch güncelleme başarısız. Kod: {response.StatusCode}");
                return null;
            }

            var updated = await response.Content.ReadFromJsonAsync<BranchDto>(_serializerOptions).ConfigureAwait(false);
            // If the body deserializes to null, the branch that was sent is returned in its place.
            return updated ?? branch;
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            return null;
        }
    }
}

/// <summary>
/// raporlamaapi.json dosyasındaki kök yapı.
/// </summary>
public sealed class RaporlamaApiConfigRoot
{
    public RaporlamaApiConfig? RaporlamaApi { get; set; }
}

/// <summary>
/// Maps the RaporlamaApi section: BaseUrl is the API root, and ApiKey is sent as the X-Api-Key
/// header when it is non-empty.
/// </summary>
public sealed class RaporlamaApiConfig
{
    public string? BaseUrl { get; set; }
    public string? ApiKey { get; set; }
}

/// <summary>
/// Licence record returned by the lookup by licence code.
/// </summary>
public sealed class LicenseDto
{
    public string Id { get; set; } = string.Empty;
    public string? LicenseCode { get; set; }
    public int BranchCount { get; set; }
    public bool IsActive { get; set; }
    public bool IsValid { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}

/// <summary>
/// Branch record read from and sent to the branch endpoints; Id must be set for updates.
/// </summary>
public sealed class BranchDto
{
    public string Id { get; set; } = string.Empty;
    public string LicenseId { get; set; } = string.Empty;
    public string? Name { get; set; }
    public string? BranchName { get; set; }
    public string? BaseAddress { get; set; }
    public string? FlapUser { get; set; }
    public string? FlapPassword { get; set; }
    public string? LicenseCode { get; set; }
    public bool IsRoot { get; set; }
    public DateTime? CreatedOn { get; set; }
    public DateTime? UpdateOn { get; set; }
}
