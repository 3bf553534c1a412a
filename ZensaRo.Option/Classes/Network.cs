/*
 * Decides which host clients should be given to reach the service. BaseAddress is synchronous: it
 * returns the configured address as typed, or else a cached address of this machine.
 * GetPreferredBaseAddressAsync builds one shared task that asks several public echo services for
 * this network's public IPv4. That task keeps a configured host unless the host is empty or
 * local/private, in which case the public address wins. Every network failure becomes null and
 * falls through to the next candidate, so an unreachable service only moves the search along.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace ZensaRo.Option.Classes;

public static class Network
{
    /// <summary>
    /// Cached local fallback address, filled on first use and kept for the process lifetime, so
    /// later network changes are not seen.
    /// </summary>
    private static string? _baseAddress;
    /// <summary>
    /// Created once and handed to every caller, including its result when every lookup failed.
    /// </summary>
    private static Task<string>? _preferredBaseAddressTask;
    private static readonly object _preferredLock = new();

    public static string BaseAddress
    {
        get
        {
            // A configured value is returned verbatim, scheme and port included, whereas
            // GetPreferredBaseAddressAsync returns only a host.
            var configured = Settings.Instance.ServiceSettings.BaseAddress;
            if (!string.IsNullOrWhiteSpace(configured))
                return configured;

            // With nothing configured, the first usable local address is resolved once; if there
            // is none, "localhost" is cached instead and returned on every later call.
            return _baseAddress ??= GetFirstUsableIPAddress() ?? "localhost";
        }
    }

    public static Task<string> GetPreferredBaseAddressAsync()
    {
        // The lock makes concurrent first callers share one lookup instead of each querying the
        // public services.
        lock (_preferredLock)
        {
            _preferredBaseAddressTask ??= GetPreferredBaseAddressCoreAsync();
            return _preferredBaseAddressTask;
        }
    }

    private static async Task<string> GetPreferredBaseAddressCoreAsync()
    {
        var configured = Settings.Instance.ServiceSettings.BaseAddress;
        var configuredHost = ExtractHost(configured);

        // When every service is unreachable this can take around 25 s: about 4 s for each of five
        // endpoints plus 5 s for the last-resort page.
        var publicIp = await GetPublicIpAsync().ConfigureAwait(false);
        var publicHost = ExtractHost(publicIp?.Trim());
        if (IsPublicIpv4(publicHost))
        {
            // A DNS name is neither a parsable IP nor "localhost", so IsLocalOrPrivate is false
            // for it and a configured name is kept even when a public IP is known.
            if (string.IsNullOrWhiteSpace(configuredHost) || IsLocalOrPrivate(configuredHost))
                return publicHost!;
        }

        if (!string.IsNullOrWhiteSpace(configuredHost))
            return configuredHost!;

        // Reached only when no public IPv4 was found and no host could be extracted from the
        // configured value; yields the local address or "localhost".
        return BaseAddress;
    }

    private static string? ExtractHost(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return null;

        var trimmed = value.Trim();
        if (Uri.TryCreate(trimmed, UriKind.Absolute, out var uri) && !string.IsNullOrWhiteSpace(uri.Host))
            return uri.Host.Trim();

        var cleaned = trimmed;
        var schemeIndex = cleaned.IndexOf("://", StringComparison.Ordinal);
        if (schemeIndex >= 0)
            cleaned = cleaned[(schemeIndex + 3)..];

        var slashIndex = cleaned.IndexOf('/');
        if (slashIndex >= 0)
            cleaned = cleaned[..slashIndex];

        // Only a single colon is treated as a port separator, so bare IPv6 text such as "::1" is
        // left whole.
        var portIndex = cleaned.LastIndexOf(':');
        if (portIndex > 0)
        {
            var colons = cleaned.Count(c => c == ':');
            if (colons == 1)
                cleaned = cleaned[..portIndex];
        }

        return string.IsNullOrWhiteSpace(cleaned) ? null : cleaned.Trim();
    }

    /// <summary>
    /// True only for a parsable IPv4 literal outside the loopback, private and link-local ranges;
    /// names and IPv6 addresses always give false.
    /// </summary>
    private static bool IsPublicIpv4(string? host)
    {
        if (string.IsNullOrWhiteSpace(host))
            return false;

        if (!IPAddress.TryParse(host, out var ip))
            return false;

        if (ip.AddressFamily != AddressFamily.InterNetwork)
            return false;

        return !IsLocalOrPrivate(host);
    }

    /// <summary>
    /// Any other hostname or non-loopback IPv6 address returns false here, so names count as
    /// non-local.
    /// </summary>
    private static bool IsLocalOrPrivate(string host)
    {
        var value = host.Trim();
        if (value.Equals("localhost", StringComparison.OrdinalIgnoreCase))
            return true;

        if (!IPAddress.TryParse(value, out var ip))
            return false;

        if (IPAddress.IsLoopback(ip))
            return true;

        if (ip.AddressFamily != AddressFamily.InterNetwork)
            return false;

        var b = ip.GetAddressBytes();
        if (b[0] == 10)
            return true;
        if (b[0] == 172 && b[1] >= 16 && b[1] <= 31)
            return true;
        if (b[0] == 192 && b[1] == 168)
            return true;
        if (b[0] == 169 && b[1] == 254)
            return true;

        return false;
    }

    private static async Task<string?> GetPublicIpAsync()
    {
        // Endpoints are tried one after another, each limited to 4 s.
        var plaintext = await TryGetIpFromPlaintextEndpointsAsync(
            [
                "https://api.ipify.org",
                "https://api.ipify.org?format=text",
                "https://icanhazip.com",
                "https://ipinfo.io/ip",
                "https://ifconfig.me/ip"
            ],
            TimeSpan.FromSeconds(4)).ConfigureAwait(false);

        if (!string.IsNullOrWhiteSpace(plaintext))
            return plaintext;

        return await GetPublicIpFromDyndnsAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// The first IPv4 answer ends the search. An IPv6 answer is kept only as a fallback, with the
    /// earliest one winning, so a dual-stack network still yields IPv4 if any later endpoint
    /// reports it.
    /// </summary>
    private static async Task<string?> TryGetIpFromPlaintextEndpointsAsync(IEnumerable<string> urls, TimeSpan timeoutPerRequest)
    {
        string? ipv6Candidate = null;
        foreach (var url in urls)
        {
            var raw = await TryFetchIpAsync(url, timeoutPerRequest).ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(raw))
                continue;

            if (IPAddress.TryParse(raw, out var ip) && ip.AddressFamily == AddressFamily.InterNetwork)
                return raw;
            if (IPAddress.TryParse(raw, out ip) && ip.AddressFamily == AddressFamily.InterNetworkV6)
                ipv6Candidate ??= raw;
        }

        return ipv6Candidate;
    }

    private static async Task<string?> TryFetchIpAsync(string url, TimeSpan timeout)
    {
        try
        {
            // Both the token and HttpClient.Timeout bound the request to the same duration; a new
            // client is created and disposed for each request.
            using var cts = new CancellationTokenSource(timeout);
            using var client = new HttpClient { Timeout = timeout };
            var raw = await client.GetStringAsync(url, cts.Token).ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(raw))
                return null;

            // A body that is exactly an address is returned directly. Otherwise the pattern pulls
            // the first IPv4 with octets 0–255, or the first run of colon-separated hex groups,
            // out of the surrounding text.
            var value = raw.Trim();
            if (IPAddress.TryParse(value, out _))
                return value;

            var match = Regex.Match(
                value,
                @"\b(?:(?:25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(?:25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\b|(?:\b(?:[A-F0-9]{1,4}:){2,7}[A-F0-9]{1,4}\b)",
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            return match.Success ? match.Value : null;
        }
        catch
        {
            // Timeouts, HTTP errors and resolution failures all become null, so the caller moves
            // on to the next endpoint.
            return null;
        }
    }

    /// <summary>
    /// Last resort: a plain-HTTP page whose text contains the address; only an IPv4 match is
    /// accepted here.
    /// </summary>
    private static async Task<string?> GetPublicIpFromDyndnsAsync()
    {
        try
        {
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            var response = await client.GetStringAsync("http://checkip.dyndns.org/").ConfigureAwait(false);
            var match = Regex.Match(
                response ?? string.Empty,
                @"\b(?:(?:25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(?:25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\b",
                RegexOptions.CultureInvariant);
            return match.Success ? match.Value : null;
        }
        catch
        {
            return null;
        }
    }

    private static string? GetFirstUsableIPAddress()
    {
        // Addresses are scanned in the order the resolver returns them for this machine's own
        // name.
        var addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
        
        foreach (var address in addresses)
        {
            // Loopback adresleri atla
            if (IPAddress.IsLoopback(address))
                continue;

            // IPv6 link-local adresleri atla
            if (address.AddressFamily == AddressFamily.InterNetworkV6 && 
                address.IsIPv6LinkLocal)
                continue;

            // IPv4 veya iyi durumda IPv6 döndür
            return address.ToString();
        }

        // Eğer hiçbir şey yoksa null döndür
        return null;
    }
}
