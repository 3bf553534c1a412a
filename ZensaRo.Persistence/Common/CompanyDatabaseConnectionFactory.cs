/*
 * Builds SQL Server connection strings from the configured 'db' string, pointing it at either a
 * company's database or master. Both public methods use the same base-read and database-swap
 * steps. The company code passes through SqlIdentifier.EnsureSafeDatabaseName before it goes into
 * the string.
 */
using ZensaRo.Domain.Interfaces;
using Microsoft.Extensions.Configuration;
using System.Text.RegularExpressions;

namespace ZensaRo.Persistence.Common;

/// <summary>Firma kodundan yürütme connection string'ini üretir.</summary>
public class CompanyDatabaseConnectionFactory : ICompanyDatabaseConnectionFactory
{
    private readonly IConfiguration _configuration;

    public CompanyDatabaseConnectionFactory(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    /// <summary>Belirtilen firma kodu için bağlantı dizesi üretir.</summary>
    public string BuildForCompany(string companyCode)
        => SwapDatabase(BaseConnectionString(), SqlIdentifier.EnsureSafeDatabaseName(companyCode));

    /// <summary>
    /// Sunucu düzeyinde işlemler için (veritabanı oluşturma, yedeği geri yükleme)
    /// "master" veritabanına bağlanan bağlantı dizesi üretir.
    /// </summary>
    public string BuildForMaster()
        => SwapDatabase(BaseConnectionString(), "master");

    /// <summary>
    /// Reads configuration on each call, and a missing 'db' entry throws InvalidOperationException.
    /// </summary>
    private string BaseConnectionString()
        => _configuration.GetConnectionString("db") ?? throw new InvalidOperationException("'db' bağlantı dizesi yapılandırılmamış.");

    private static readonly Regex DatabaseRegex = new(@"Database\s*=\s*([^;]+)", RegexOptions.IgnoreCase);

    /// <summary>
    /// Replaces every case-insensitive Database=value pair, so "Server=s;Database=app" with acme
    /// gives "Server=s;Database=acme". If the string has no such pair, ";Database=..." is appended.
    /// </summary>
    private static string SwapDatabase(string connectionString, string database)
        => DatabaseRegex.IsMatch(connectionString)
            ? DatabaseRegex.Replace(connectionString, $"Database={database}")
            : $"{connectionString};Database={database}";
}
