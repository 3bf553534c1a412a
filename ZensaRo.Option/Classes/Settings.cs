/*
 * Keeps the application's settings as one lazily created singleton, stored on disk as encrypted
 * JSON. Load must receive the file path before the first Instance access, because once an instance
 * exists the file is never read again. SaveChanges refreshes both database connection strings,
 * then encrypts the whole object and writes it back to that path.
 */
using System.IO;
using System.Text.Json;
using ZensaRo.Api.Log;

namespace ZensaRo.Option.Classes;

public class Settings
{
    private static string? _settingsFile;

    public DbSettings DbSettings { get; set; } = new DbSettings();

    public DbSettings SysDbSettings { get; set; } = new DbSettings();

    public ServiceSettings ServiceSettings { get; set; } = new ServiceSettings();

    public UISettings UISettings { get; set; } = new UISettings();
    
    public SslSettings SslSettings { get; set; } = new SslSettings();
    
    public SslSettings UISslSettings { get; set; } = new SslSettings();

    /// <summary>
    /// Empty until a path is passed to Load; with an empty path File.Exists is false, so defaults
    /// are used.
    /// </summary>
    public static string SettingsFile => _settingsFile ?? "";

    private static Settings? _instance;

    public static Settings Instance
    {
        get
        {
            // Runs on every access but reads the file only while no instance exists. If the file
            // is missing or reading fails, a default Settings is created and kept.
            Load();
            return _instance ?? (_instance = new Settings());
        }
    }

    public static void Load(string? settingsFile = null)
    {
        if (settingsFile != null)
            _settingsFile = settingsFile;

        try
        {
            if (_instance == null && File.Exists(SettingsFile))
            {
                var json = Encryption.Decrypt(File.ReadAllText(SettingsFile));
                // A JSON null deserializes to null, leaving Instance to create the default object.
                _instance = JsonSerializer.Deserialize<Settings>(json);
            }
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
        }
    }

    public void SaveChanges()
    {
        try
        {
            // Connection strings are rebuilt before serializing so that the saved file matches the
            // current field values.
            DbSettings.UpdateConnectionString();
            this.SysDbSettings.UpdateConnectionString();
            DbSettings.UpdateDisplayedConnectionString();
            this.SysDbSettings.UpdateDisplayedConnectionString();
            var json = JsonSerializer.Serialize(this);
            File.WriteAllText(SettingsFile, Encryption.Encrypt(json));
        }
        catch (Exception ex)
        {
            // Encryption or write failures are only logged, so callers are not told that saving
            // failed.
            Logger.WriteException(ex);
        }
    }
}
