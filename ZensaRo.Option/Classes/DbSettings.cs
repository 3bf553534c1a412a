/*
 * One SQL Server connection as the DbConfig dialog edits it: server, database and either Windows
 * or SQL login. ConnectionString is built from those fields; DisplayedConnectionString is the same
 * text with the password masked, for the settings screen.
 */
using System.Text.Json.Serialization;
using Microsoft.Data.SqlClient;

namespace ZensaRo.Option.Classes;

public class DbSettings
{
    public string Server { get; set; } = string.Empty;
    public string Database { get; set; } = string.Empty;
    public bool IntegratedSecurity { get; set; }
    public string UserName { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public string ConnectionString { get; set; } = string.Empty;
    public string DisplayedConnectionString { get; set; } = string.Empty;

    /// <summary>
    /// No server means nothing to connect to: the API is not started and no licence is read.
    /// </summary>
    [JsonIgnore]
    public bool IsEmpty => string.IsNullOrWhiteSpace(Server);

    public DbSettings Clone() => (DbSettings)MemberwiseClone();

    public void UpdateConnectionString() => ConnectionString = Build(Password);

    public void UpdateDisplayedConnectionString() => DisplayedConnectionString = Build(string.IsNullOrEmpty(Password) ? "" : "********");

    private string Build(string password)
    {
        if (IsEmpty)
            return string.Empty;

        var builder = new SqlConnectionStringBuilder
        {
            DataSource = Server.Trim(),
            InitialCatalog = Database.Trim(),
            IntegratedSecurity = IntegratedSecurity,
            TrustServerCertificate = true
        };
        if (!IntegratedSecurity)
        {
            builder.UserID = UserName;
            builder.Password = password;
        }
        return builder.ConnectionString;
    }
}
