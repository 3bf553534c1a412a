/*
 * Stores and restores a reporting licence record (licence code, branch licence code and optional
 * ids) as AES-encrypted JSON in a Settings folder under the application base directory, and
 * registers a server executable in the current user's Windows startup list. Save writes the key,
 * the IV and the ciphertext as three separate files, and Load needs all three before it tries to
 * decrypt. Every public method catches and logs its own exceptions, so callers never see a throw.
 * Load signals failure by returning null, while Save and RegistryAdd fail silently.
 */
using ZensaRo.Api.Log;
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Text.Json;

namespace ZensaRo.Option.Classes;

/// <summary>
/// Raporlama lisans bilgilerini şifreli olarak kaydeden sınıf.
/// </summary>
public sealed class LocalRaporLicenseService
{
    /// <summary>
    /// Defaults to empty so that a record read from JSON that omits this property still has a
    /// non-null code.
    /// </summary>
    public string LicenseCode { get; set; } = string.Empty;
    public string? BranchLicenseCode { get; set; }
    public string? LicenseId { get; set; }
    public string? BranchId { get; set; }

    /// <summary>
    /// Case-insensitive matching lets a stored file read back even if its property-name casing
    /// differs from these properties. Indentation is off, so the JSON is compact.
    /// </summary>
    private static readonly JsonSerializerOptions SerializerOptions = new()
    {
        PropertyNameCaseInsensitive = true,
        WriteIndented = false
    };

    // Settings dizinini döner
    private static string DataDirectory => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings");

    // Tam dosya yolunu döner
    private static string GetFilePath(string fileName) => Path.Combine(DataDirectory, fileName);

    /// <summary>
    /// Raporlama lisansını yükler.
    /// Dosya yoksa null döner.
    /// </summary>
    public static LocalRaporLicenseService? Load()
    {
        try
        {
            string filePath = GetFilePath("raporlic.bin");
            // A missing ciphertext, key or IV file means nothing usable was saved, so Load returns
            // null instead of throwing.
            if (!File.Exists(filePath))
                return null;

            string keyFile = GetFilePath("raporlic.key");
            string ivFile = GetFilePath("raporlic.iv");

            if (!File.Exists(keyFile) || !File.Exists(ivFile))
                return null;

            byte[] key = File.ReadAllBytes(keyFile);
            byte[] iv = File.ReadAllBytes(ivFile);

            // The instance only supplies the algorithm. Its own random key and IV are ignored
            // because the decryptor is built from the bytes read from disk.
            using var aes = Aes.Create();

            using var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            using var cs = new CryptoStream(fs, aes.CreateDecryptor(key, iv), CryptoStreamMode.Read);
            using var reader = new StreamReader(cs);

            var json = reader.ReadToEnd();
            var data = JsonSerializer.Deserialize<LocalRaporLicenseService>(json, SerializerOptions);

            if (data == null)
                return null;

            // Copies the four values into a new instance rather than returning the deserialized
            // object itself.
            return new LocalRaporLicenseService
            {
                LicenseCode = data.LicenseCode,
                BranchLicenseCode = data.BranchLicenseCode,
                LicenseId = data.LicenseId,
                BranchId = data.BranchId
            };
        }
        catch (Exception ex)
        {
            // A wrong key length, corrupt ciphertext or malformed JSON is logged and then treated
            // the same as an absent licence.
            Logger.WriteException(ex);
            return null;
        }
    }

    /// <summary>
    /// Raporlama lisansını şifreli olarak kaydeder.
    /// raporlic.bin yalnızca şifreli içerik taşır.
    /// </summary>
    public static void Save(string licenseCode, string branchLicenseCode, string? licenseId = null, string? branchId = null)
    {
        try
        {
            if (!Directory.Exists(DataDirectory))
                Directory.CreateDirectory(DataDirectory);

            string filePath = GetFilePath("raporlic.bin");

            var data = new LocalRaporLicenseService
            {
                LicenseCode = licenseCode,
                BranchLicenseCode = branchLicenseCode,
                LicenseId = licenseId,
                BranchId = branchId
            };

            var json = JsonSerializer.Serialize(data, SerializerOptions);

            // Every save creates a fresh random key and IV. The key, IV and ciphertext files are
            // all rewritten, so they only match each other once this method finishes.
            using var aes = Aes.Create();
            byte[] key = aes.Key;
            byte[] iv = aes.IV;

            // AES Key ve IV kaydet
            File.WriteAllBytes(GetFilePath("raporlic.key"), key);
            File.WriteAllBytes(GetFilePath("raporlic.iv"), iv);

            // JSON şifrele ve kaydet
            using var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            // The streams are disposed in reverse order (writer, crypto stream, file), which
            // flushes the final padded block before the file is closed.
            using var cs = new CryptoStream(fs, aes.CreateEncryptor(key, iv), CryptoStreamMode.Write);
            using var writer = new StreamWriter(cs);
            writer.Write(json);
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
        }
    }

    /// <summary>
    /// Uygulamayı Windows registry üzerinden otomatik başlatma (autostart) listesine ekler.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public static void RegistryAdd(string appPath)
    {
        try
        {
            // Opens the per-user Run key for writing. If the key does not exist, the method simply
            // returns.
            using var rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            if (rk == null)
                return;

            string targetPath = Path.Combine(appPath, "FlapServer.Win.exe");

            // Writes the value only when it is absent or blank. An existing entry is never
            // overwritten, even if appPath has changed.
            if (string.IsNullOrWhiteSpace(rk.GetValue("Flap Raporlama Server") as string))
            {
                rk.SetValue("Flap Raporlama Server", targetPath);
                Logger.Write("[Raporlama] Kayıt defterine autostart anahtarı eklendi.");
            }
            else
            {
                Logger.Write("[Raporlama] Kayıt defteri autostart anahtarı zaten mevcut.");
            }
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
        }
    }
}
