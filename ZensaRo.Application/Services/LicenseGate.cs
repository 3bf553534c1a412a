/*
 * Decides whether this installation may run by reading the license code and registered machine
 * names from the Lisans table. It requires a 12-character code and requires the current machine
 * name to appear among the Bilgisayar rows. It then gathers a processor ID and an outward-facing
 * IP and sends them to the licensing service. If that call throws an error traced to JSON or
 * ExpireDate parsing, the same request is retried through the fallback checker, and a valid answer
 * from either path becomes a LicenseGateResult. Given a client app ID, the configured module codes
 * must also match a decrypted, enabled Lisans row; every rejection surfaces as
 * LicenseNotValidException.
 */
using System.Text.Json;
using Flap.LicenseExpiration.Core.Models;
using Flap.LicenseExpiration.Core.Services;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services.License;
using ZensaRo.Infrastructure.Security;
using ZensaRo.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;



namespace ZensaRo.Application.Services;

/// <summary>
/// Lisans geçerliliği kontrolü: ProcessID bilgisayar işlemci ID, StaticIP çıkış IP,
/// LicenseCode = FLAP..Lisans.Deger (Kod = LicenseCode). Bilgisayar tanımlı değilse veya lisans geçersizse LicenseNotValidException.
/// </summary>
public class LicenseGate : ILicenseGate
{
    private readonly FlapDbContext _db;
    private readonly IConfiguration _configuration;
    private readonly ILogger<LicenseGate> _logger;
    private readonly ILicenseService _licenseService;
    /// <summary>
    /// Second checker, reached only when the service call throws an exception whose chain points to
    /// JSON or ExpireDate conversion.
    /// </summary>
    private readonly LicenseCheckFallback _licenseFallback;

    public LicenseGate(
        FlapDbContext db,
        IConfiguration configuration,
        ILogger<LicenseGate> logger,
        ILicenseService licenseService,
        LicenseCheckFallback licenseFallback)
    {
        _db = db;
        _configuration = configuration;
        _logger = logger;
        _licenseService = licenseService;
        _licenseFallback = licenseFallback;
    }

    /// <summary>
    /// Either returns a result with IsValid true or throws. Every invalid outcome is stored in
    /// lastException and thrown at the end, so callers never receive an invalid result from here.
    /// </summary>
    public async Task<LicenseGateResult> CheckAsync(string? clientAppId = null, CancellationToken ct = default)
    {
        // Only one row with Kod LicenseCode is read. Its Deger is the license code, and a missing
        // row or blank value is rejected before any network work.
        var licenseCode = await GetLisansValueAsync("LicenseCode", ct);
        if (string.IsNullOrWhiteSpace(licenseCode))
            throw new LicenseNotValidException("Lisans kodu bulunamadı. FLAP..Lisans tablosunda Kod='LicenseCode' kaydı olmalıdır.");
        licenseCode = licenseCode.Trim();
        // Length is measured after trimming, so a stored value with surrounding spaces passes if
        // 12 characters remain.
        if (licenseCode.Length != 12)
            throw new LicenseNotValidException($"Lisans kodu 12 karakter olmalıdır. Mevcut: {licenseCode.Length} karakter.");

        // The values come back trimmed, with blanks dropped and duplicates removed, so the count
        // is zero when every Bilgisayar row is empty.
        var bilgisayarlar = await GetLisansValuesAsync("Bilgisayar", ct);
        if (bilgisayarlar.Count == 0)
            throw new LicenseNotValidException("Lisans tablosunda Kod='Bilgisayar' kaydı bulunamadı. En az bir bilgisayar adı tanımlanmalıdır.");

        var currentMachineName = Environment.MachineName.Trim();
        // The comparison ignores case, so a registered "server01" admits a machine reporting
        // "SERVER01".
        if (!bilgisayarlar.Contains(currentMachineName, StringComparer.OrdinalIgnoreCase))
            throw new LicenseNotValidException($"Bu bilgisayar adı ('{currentMachineName}') lisans kayıtlarında tanımlı değil. Erişim reddedildi.");

        // Both identifiers are always non-empty strings: each helper falls back to a local value
        // when its lookup fails.
        var processId = GetProcessId();
        var staticIp = await GetStaticIpAsync(ct);

        var tokenRequest = await GetTokenRequestAsync(ct);
        // Throws only when neither configuration nor the LicenseUsername and LicensePassword rows
        // supply both a username and a password.
        if (tokenRequest == null && GetTokenRequestFromConfig() == null)
            throw new LicenseNotValidException("Lisans API token bilgileri bulunamadı. appsettings.json içinde LicenseService:Username ve LicenseService:Password tanımlayın veya FLAP..Lisans tablosunda Kod='LicenseUsername' ve Kod='LicensePassword' kayıtlarını ekleyin.");
        // With configuration credentials present, the service call receives null. With only
        // Lisans-row credentials, the service call receives those row values.
        var tokenForCheck = GetTokenRequestFromConfig() != null ? null : tokenRequest;
        // Never null here, because the check above throws when both sources are missing; this is
        // what lets the fallback calls below use the null-forgiving operator.
        var tokenForFallback = tokenRequest ?? GetTokenRequestFromConfig();

        var request = new LicenseStatusRequest
        {
            LicenseCode = licenseCode,
            ComputerName = currentMachineName,
            ProcessId = processId,
            StaticIp = staticIp
        };

        // Holds the error thrown at the end once neither the service nor the fallback produced a
        // valid license.
        LicenseNotValidException? lastException = null;

        // 1) DLL ile doğrulama
        try
        {
            var response = await _licenseService.CheckLicenseStatusAsync(request, tokenForCheck, ct);
            if (_licenseService.IsLicenseValid(response))
            {
                _logger.LogInformation("Lisans geçerli (bilgisayar adı: {ComputerName}).", currentMachineName);
                // The module check runs only for a non-blank client ID. Its exception is thrown
                // inside the try, so it reaches the LicenseNotValidException catch below and is
                // rethrown unless its message triggers the fallback.
                if (!string.IsNullOrWhiteSpace(clientAppId))
                {
                    var hasModuleLicense = await EnsureModuleLicensedAsync(clientAppId, ct);
                    if (!hasModuleLicense)
                        throw new LicenseNotValidException($"'{clientAppId}' istemcisi için geçerli modül lisansı bulunamadı.");
                }
                // The remaining fields are copied from the response and may each be null when the
                // service omitted the data block.
                return new LicenseGateResult(
                    IsValid: true,
                    IsActive: response?.Data?.IsActive,
                    IsLocked: response?.Data?.IsLocked,
                    IsExpired: response?.Data?.IsExpired,
                    ExpireDate: response?.Data?.ExpireDate,
                    Message: response?.Message ?? response?.Data?.Message,
                    MessageDetail: response?.MessageDetail);
            }

            // Sunucu yanıtı geçersiz döndü (DLL normal JSON parse etti)
            var invalidMsg = response?.MessageDetail;
            // Message order is MessageDetail, then Message, then Data.Message, then a default
            // text. An empty but non-null MessageDetail is still used.
            if (invalidMsg == null)
                invalidMsg = response?.Message ?? response?.Data?.Message ?? "Lisans geçerli değil.";
            // No throw here: control leaves the try normally and reaches the final throw with this
            // exception.
            lastException = new LicenseNotValidException(invalidMsg);
        }
        catch (LicenseNotValidException lex)
        {
            // Sunucudan geçersiz yanıt geldi
            _logger.LogDebug(lex, "Lisans DLL (Bilgisayar={ComputerName}) LicenseNotValidException: {Message}", currentMachineName, lex.Message);
            // Only parse-related failures are retried. A plain rejection from the service is
            // rethrown as it came.
            if (ShouldTryFallback(lex))
            {
                try
                {
                    var fallbackRes = await TryFallbackAsync(request, tokenForFallback!, ct);
                    if (fallbackRes.IsValid)
                    {
                        _logger.LogInformation("Lisans fallback geçerli (bilgisayar adı: {ComputerName}).", currentMachineName);
                        return fallbackRes;
                    }
                }
                catch (LicenseNotValidException ex) { lastException = ex; }
            }
            // A fallback exception takes precedence. If the fallback was skipped or returned an
            // invalid result without throwing, the original exception is kept.
            lastException ??= lex;
        }
        catch (Exception ex)
        {
            // Joins the whole inner-exception chain so the log and the final message show the
            // wrapped cause too.
            var fullMessage = GetFullExceptionMessage(ex);
            _logger.LogDebug(ex, "Lisans DLL (Bilgisayar={ComputerName}) exception: {Message}", currentMachineName, fullMessage);
            // Covers a JsonException or a wrapped deserialization error raised directly by the
            // service call.
            if (ShouldTryFallback(ex))
            {
                try
                {
                    var fallbackRes = await TryFallbackAsync(request, tokenForFallback!, ct);
                    if (fallbackRes.IsValid)
                    {
                        _logger.LogInformation("Lisans fallback geçerli (bilgisayar adı: {ComputerName}).", currentMachineName);
                        return fallbackRes;
                    }
                }
                catch (LicenseNotValidException lex) { lastException = lex; }
            }
            // Any other failure, or a skipped fallback, ends as a LicenseNotValidException
            // carrying the joined messages.
            lastException ??= new LicenseNotValidException("Lisans doğrulaması başarısız. " + (string.IsNullOrWhiteSpace(fullMessage) ? "Lisans sunucusu yanıtı işlenemedi." : fullMessage));
        }

        // Every path that reaches this line has assigned lastException, either in the try body or
        // in one of the two catch blocks.
        throw lastException!;
    }

    /// <summary>
    /// Walks the exception and its InnerException chain and stops at the first JsonException or
    /// date-conversion message. For example, an InvalidOperationException wrapping a JsonException
    /// returns true.
    /// </summary>
    private static bool ShouldTryFallback(Exception ex)
    {
        if (ex == null) return false;
        // Tüm iç exception zincirini kontrol et (hata DLL içinde sarılmış olabilir)
        if (ex is JsonException) return true;
        if (IsDateTimeDeserializeError(ex.Message)) return true;
        var inner = ex.InnerException;
        while (inner != null)
        {
            if (inner is JsonException) return true;
            if (IsDateTimeDeserializeError(inner.Message)) return true;
            inner = inner.InnerException;
        }
        return false;
    }

    /// <summary>
    /// Matching is by case-insensitive substring. Any message naming both ExpireDate and DateTime
    /// qualifies, as does any message containing "could not be converted" together with ExpireDate
    /// or System.DateTime.
    /// </summary>
    private static bool IsDateTimeDeserializeError(string? message)
    {
        if (string.IsNullOrEmpty(message)) return false;
        return message.Contains("could not be converted to System.DateTime", StringComparison.OrdinalIgnoreCase)
               || (message.Contains("ExpireDate", StringComparison.OrdinalIgnoreCase) && message.Contains("DateTime", StringComparison.OrdinalIgnoreCase))
               || (message.Contains("$.Data.ExpireDate", StringComparison.OrdinalIgnoreCase) && message.Contains("could not be converted", StringComparison.OrdinalIgnoreCase))
               || (message.Contains("could not be converted", StringComparison.OrdinalIgnoreCase) && (message.Contains("ExpireDate", StringComparison.OrdinalIgnoreCase) || message.Contains("System.DateTime", StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Messages are joined with single spaces from outermost to innermost: "A" wrapping "B"
    /// wrapping "C" gives "A B C".
    /// </summary>
    private static string GetFullExceptionMessage(Exception ex)
    {
        var sb = new System.Text.StringBuilder(ex.Message ?? "");
        var inner = ex.InnerException;
        while (inner != null)
        {
            sb.Append(" ");
            sb.Append(inner.Message);
            inner = inner.InnerException;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Returns the fallback result whether or not it is valid, leaving that decision to CheckAsync.
    /// LicenseNotValidException passes through unchanged, and any other exception is wrapped in
    /// that type so CheckAsync's inner catches see only that type.
    /// </summary>
    private async Task<LicenseGateResult> TryFallbackAsync(LicenseStatusRequest request, TokenRequest tokenRequest, CancellationToken ct)
    {
        try
        {
            var result = await _licenseFallback.CheckAsync(request, tokenRequest, ct);
            _logger.LogInformation("Lisans fallback başarılı (ExpireDate esnek parse).");
            return result;
        }
        catch (LicenseNotValidException)
        {
            _logger.LogWarning("Lisans fallback LicenseNotValidException ile başarısız.");
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Lisans fallback exception: {Message}", ex.Message);
            throw new LicenseNotValidException("Lisans fallback da başarısız. " + (ex.Message ?? "Lisans sunucusu yanıtı işlenemedi."));
        }
    }

    /// <summary>
    /// Passes on every exception from CheckAsync. The IsValid test turns a returned invalid result
    /// into the same exception type.
    /// </summary>
    public async Task EnsureActiveAsync(string? clientAppId = null, CancellationToken ct = default)
    {
        var result = await CheckAsync(clientAppId, ct);
        if (!result.IsValid)
            throw new LicenseNotValidException(result.MessageDetail ?? result.Message ?? "Lisans doğrulaması başarısız.");
    }

    /// <summary>
    /// Returns the Deger of the first row the database yields for the code, or null when no row
    /// matches. No ordering is applied, so with duplicate codes the returned row is whichever comes
    /// first.
    /// </summary>
    private async Task<string?> GetLisansValueAsync(string kod, CancellationToken ct)
    {
        return await _db.Lisans.AsNoTracking()
            .Where(x => x.Kod == kod)
            .Select(x => x.Deger)
            .FirstOrDefaultAsync(ct);
    }

    private async Task<List<string>> GetLisansValuesAsync(string kod, CancellationToken ct)
    {
        var values = await _db.Lisans.AsNoTracking()
            .Where(x => x.Kod == kod)
            .Select(x => x.Deger)
            .ToListAsync(ct);
        // Example: Deger values " PC1", "PC1 ", "" and "pc1" give ["PC1", "pc1"]. Distinct here is
        // case-sensitive; only the later machine-name match ignores case.
        return values.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).Distinct().ToList();
    }

    /// <summary>
    /// Returns null when either key is missing or blank. Unlike the Lisans-row path, these values
    /// are not trimmed.
    /// </summary>
    private TokenRequest? GetTokenRequestFromConfig()
    {
        var username = _configuration["LicenseService:Username"];
        var password = _configuration["LicenseService:Password"];
        if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
            return null;
        return new TokenRequest { Username = username, Password = password };
    }

    /// <summary>
    /// Configuration wins, and the two Lisans reads happen only when it lacks a username or
    /// password.
    /// </summary>
    private async Task<TokenRequest?> GetTokenRequestAsync(CancellationToken ct)
    {
        var fromConfig = GetTokenRequestFromConfig();
        if (fromConfig != null)
            return fromConfig;

        var username = await GetLisansValueAsync("LicenseUsername", ct);
        var password = await GetLisansValueAsync("LicensePassword", ct);
        if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
            return null;

        return new TokenRequest { Username = username.Trim(), Password = password.Trim() };
    }

    /// <summary>
    /// True when any enabled row decrypts to a configured module code with a value that converts to
    /// true. A missing configuration entry gives false, while an entry with no usable codes, such
    /// as " , ", gives true.
    /// </summary>
    private async Task<bool> EnsureModuleLicensedAsync(string clientAppId, CancellationToken ct)
    {
        // appsettings.json: LicenseModules:<clientAppId> = "<LisansKod1>,<LisansKod2>"
        var key = $"LicenseModules:{clientAppId}";
        // For clientAppId "Mobile" this reads LicenseModules:Mobile. A value "M01, m02" becomes a
        // case-insensitive set of M01 and m02.
        var allowedCodesRaw = _configuration[key];
        if (string.IsNullOrWhiteSpace(allowedCodesRaw))
        {
            _logger.LogWarning("LicenseModules eşlemesi bulunamadı (clientAppId={ClientAppId}). İstemci için modül lisansı bulunamadı.", clientAppId);
            return false;
        }

        var wantedCodes = allowedCodesRaw
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Where(x => !string.IsNullOrWhiteSpace(x))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        if (wantedCodes.Count == 0)
            return true;

        // FLAP..Lisans içinde Deger2 = "Y" olanlar "modül lisansı" gibi işaretlendi.
        var candidates = await _db.Lisans.AsNoTracking()
            .Where(w => w.Deger2 == "Y")
            .ToListAsync(ct);

        // Rows are scanned in database order. The first matching row whose value converts to true
        // ends the search, while a matching row with false does not stop the loop.
        foreach (var row in candidates)
        {
            // Kod ve Deger alanları DB'de şifreli: Modul / Yetki ile çöz.
            string? kod;
            string? deger;
            try
            {
                // Kod and Deger are decrypted with separate key names. A row that fails to decrypt
                // is skipped and logged only at debug level.
                kod = Crypto.SifreyiCozAES(row.Kod, "Modul");
                deger = Crypto.SifreyiCozAES(row.Deger, "Yetki");
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, "Lisans kaydı çözülemedi (ID={Id}).", row.ID);
                continue;
            }

            // Rows that decrypt to empty text cannot match and are passed over.
            if (string.IsNullOrEmpty(kod) || string.IsNullOrEmpty(deger))
                continue;

            var normalizedKod = kod.Trim();
            // The set was built with a case-insensitive comparer, so "m01" matches a configured
            // "M01".
            if (!wantedCodes.Contains(normalizedKod))
                continue;

            // Convert.ToBoolean accepts "True" or "false" in any letter case.
            if (Convert.ToBoolean(deger))
            {
                _logger.LogInformation("Modül lisansı bulundu (clientAppId={ClientAppId}, Kod={Kod}).", clientAppId, kod);
                return true;
            }
        }

        _logger.LogWarning("Modül lisansı bulunamadı (clientAppId={ClientAppId}, Kodlar={Codes}).", clientAppId, string.Join(",", wantedCodes));
        return false;
    }

    /// <summary>
    /// Prefers the processor ID reported by WMI. Where WMI yields nothing or throws, the numeric ID
    /// of the current process is used.
    /// </summary>
    private static string GetProcessId()
    {
        var processId = GetProcessIdFromWmi();
        if (!string.IsNullOrWhiteSpace(processId))
            return processId.Trim();
        return Environment.ProcessId.ToString();
    }

    private async Task<string> GetStaticIpAsync(CancellationToken ct)
    {
        var ip = await GetPublicIpAsync(ct);
        if (!string.IsNullOrWhiteSpace(ip))
            return ip.Trim();
        return GetFirstUsableIPAddress() ?? "127.0.0.1";
    }

    /// <summary>
    /// Each attempt has an 8-second timeout. Every exception, cancellation included, is swallowed,
    /// so a failed first service always moves on to the second.
    /// </summary>
    private static async Task<string?> GetPublicIpAsync(CancellationToken ct)
    {
        try
        {
            using var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(8) };
            return await client.GetStringAsync("https://api.ipify.org", ct);
        }
        catch { }
        return await GetStaticIpFromDyndnsAsync(ct);
    }

    /// <summary>
    /// With several processors, the first one enumerated with a non-empty ProcessorId wins. A
    /// failure on one object moves on to the next.
    /// </summary>
    private static string? GetProcessIdFromWmi()
    {
        try
        {
            using var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (System.Management.ManagementObject mo in searcher.Get())
            {
                try
                {
                    var pid = mo["ProcessorId"]?.ToString() ?? "";
                    if (!string.IsNullOrWhiteSpace(pid))
                        return pid.Trim();
                }
                catch { }
            }
        }
        catch { }
        return null;
    }

    private static async Task<string?> GetStaticIpFromDyndnsAsync(CancellationToken ct)
    {
        try
        {
            using var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(8) };
            var html = await client.GetStringAsync("http://checkip.dyndns.org/", ct);
            // The pattern checks only shape, one to three digits per part, and the first match in
            // the returned page is used.
            var matches = System.Text.RegularExpressions.Regex.Matches(html, @"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}");
            if (matches.Count > 0)
                return matches[0].ToString();
        }
        catch { }
        return null;
    }

    private static string? GetFirstUsableIPAddress()
    {
        try
        {
            var hostName = System.Net.Dns.GetHostName();
            var hostEntry = System.Net.Dns.GetHostEntry(hostName);
            foreach (var address in hostEntry.AddressList)
            {
                if (!System.Net.IPAddress.IsLoopback(address))
                {
                    if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6 || !address.IsIPv6LinkLocal)
                        return address.ToString();
                }
            }
        }
        catch { }
        return null;
    }
}
