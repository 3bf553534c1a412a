/*
 * Brings a company's SQL Server database from nothing, or from a partly finished earlier run, to a
 * usable state. ProvisionAsync first creates the database through a master connection. It then
 * uses one open connection to that database for the schema steps, which are table scripts, column
 * additions from XML, default and index statements, and then functions, triggers, views and
 * procedures. After that it seeds reference rows from XML files and from fixed SQL. Each step
 * first checks for existing objects or rows, or rewrites CREATE into CREATE OR ALTER, so a
 * repeated run adds only what is missing. Statements sent through TryExecuteAsync log a failure
 * and continue; table scripts, programmable objects, existence queries and CREATE DATABASE are not
 * wrapped, so their errors end the run.
 */
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using ZensaRo.Domain.Interfaces;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace ZensaRo.Persistence.Common;

/// <summary>
/// Creates and seeds a company database from the provisioning SQL assets folder (Idsql flow).
/// Table, column, default value, index and programmable object scripts are read from the asset
/// folders; a few core reference rows are seeded directly.
/// </summary>
public class CompanyDatabaseProvisioner : ICompanyDatabaseProvisioner
{
    /// <summary>
    /// Supplies two connection strings: BuildForMaster for the server-level existence check and
    /// CREATE DATABASE, and BuildForCompany for every step after that.
    /// </summary>
    private readonly ICompanyDatabaseConnectionFactory _connectionFactory;
    /// <summary>
    /// Read for DbProvisioning:AssetsPath and for the FlapDb connection string, whose Database
    /// value names the database that holds the Sirket table.
    /// </summary>
    private readonly IConfiguration _configuration;
    private readonly ILogger<CompanyDatabaseProvisioner> _logger;
    /// <summary>
    /// Applied to CREATE DATABASE and to every command built by ExecuteRawAsync and ScalarAsync;
    /// 600 seconds is ten minutes per command.
    /// </summary>
    private const int CommandTimeoutSeconds = 600;

    public CompanyDatabaseProvisioner(
        ICompanyDatabaseConnectionFactory connectionFactory,
        IConfiguration configuration,
        ILogger<CompanyDatabaseProvisioner> logger)
    {
        _connectionFactory = connectionFactory;
        _configuration = configuration;
        _logger = logger;
    }

    /// <summary>
    /// May be called again for the same company: existing tables, columns and seeded rows are
    /// detected and skipped, and programmable objects are re-applied through CREATE OR ALTER.
    /// </summary>
    public async Task ProvisionAsync(string companyCode, CancellationToken cancellationToken = default)
    {
        // Every later step uses this returned name, never the raw companyCode, both for CREATE
        // DATABASE and for the company connection string.
        var code = SqlIdentifier.EnsureSafeDatabaseName(companyCode);
        // Resolved before CreateDatabaseIfMissingAsync, so a missing asset root throws before any
        // database is created.
        var assets = ResolveAssetsRoot();

        // Must precede opening the company connection, because that connection string targets a
        // database that may not exist yet.
        await CreateDatabaseIfMissingAsync(code, cancellationToken);

        await using var connection = new SqlConnection(_connectionFactory.BuildForCompany(code));

        await connection.OpenAsync(cancellationToken);

        // 1) Core tables (only if missing), then later schema updates.
        await CreateTablesAsync(connection, assets, cancellationToken);
        // Runs after table creation so every ALTER TABLE has a target; columns already present,
        // including ones just created by table scripts, are skipped.
        await ApplyTableColumnUpdatesAsync(connection, assets, cancellationToken);
        await ApplyDefaultValuesAsync(connection, assets, cancellationToken);
        // Index statements run after column additions and defaults, so indexes that name added
        // columns can be created.
        await ApplyIndexesAsync(connection, assets, cancellationToken);

        // 2) Seed reference data BEFORE creating programmable objects - CREATE VIEW/PROC/FUNCTION
        //    are evaluated for dependencies when saved, so seeding must already have run.
        await SeedBirimlerAsync(connection, cancellationToken);
        // The folders run in this fixed order, so an object can depend only on objects from its
        // own or earlier folders; these batches bypass TryExecuteAsync, so any failing batch stops
        // provisioning with that exception.
        await ApplyScriptFolderAsync(connection, Path.Combine(assets, "SQL_SCALAR_FUNCTION"), cancellationToken);
        await ApplyScriptFolderAsync(connection, Path.Combine(assets, "SQL_TABLE_VALUED_FUNCTION"), cancellationToken);
        await ApplyScriptFolderAsync(connection, Path.Combine(assets, "SQL_TRIGGER"), cancellationToken);
        await ApplyScriptFolderAsync(connection, Path.Combine(assets, "VIEW"), cancellationToken);
        await ApplyScriptFolderAsync(connection, Path.Combine(assets, "SQL_STORED_PROCEDURE"), cancellationToken);

        // 3) XML seed data (parameters, counters, countries, cities, districts).
        await SeedParametersAsync(connection, assets, cancellationToken);
        await SeedCountersAsync(connection, assets, cancellationToken);
        // Inside this call countries load before cities, and cities before districts, because each
        // district insert looks up its Sehirler row.
        await SeedCountriesCitiesDistrictsAsync(connection, assets, cancellationToken);

        // 4) Core business seed: default currency (TL) + default branch ("Merkez Şube") are
        //    auto-created so a new tenant is usable without manual setup (order, currency).
        await SeedDefaultCurrencyAsync(connection, cancellationToken);
        // Must come before SeedGeneralCustomerAsync, which takes its SubelerID from whatever
        // Subeler row exists.
        await SeedDefaultBranchAsync(connection, code, cancellationToken);
        await SeedGeneralCustomerAsync(connection, cancellationToken);

        await SeedLanguageAsync(connection, assets, cancellationToken);
        await SeedDesignsAsync(connection, assets, cancellationToken);

        _logger.LogInformation("Şirket veritabanı sağlama tamamlandı: {CompanyCode}", code);
    }

    // -------------------------------------------------------------------------------------
    // Database
    // -------------------------------------------------------------------------------------

    private async Task CreateDatabaseIfMissingAsync(string code, CancellationToken cancellationToken)
    {
        // A separate master connection, disposed on return, is used because the check and CREATE
        // DATABASE run at server level before the company database exists.
        await using var connection = new SqlConnection(_connectionFactory.BuildForMaster());
        await connection.OpenAsync(cancellationToken);
        await using var check = connection.CreateCommand();
        check.CommandText = "SELECT COUNT(*) FROM sys.databases WHERE name = @name";
        check.Parameters.AddWithValue("@name", code);
        // Database names are unique on a server, so the count is 0 or 1; any existing database is
        // left as it is, whatever its contents.
        var exists = Convert.ToInt32(await check.ExecuteScalarAsync(cancellationToken)) > 0;
        if (exists) return;

        await using var create = connection.CreateCommand();
        // SQL Server takes no parameter for a database name in CREATE DATABASE, so the value from
        // ProvisionAsync is placed between brackets in the text.
        create.CommandText = $"CREATE DATABASE [{code}]";
        create.CommandTimeout = CommandTimeoutSeconds;
        await create.ExecuteNonQueryAsync(cancellationToken);
        _logger.LogInformation("Veritabanı oluşturuldu: {CompanyCode}", code);
    }

    // -------------------------------------------------------------------------------------
    // Tables / columns / default values / indexes
    // -------------------------------------------------------------------------------------

    private async Task CreateTablesAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
    {
        // Each TABLECREATE file is taken to create the table named by its file name: Stok.sql runs
        // only when sys.tables has no table named Stok in any schema.
        var dir = Path.Combine(assets, "TABLECREATE");
        if (!Directory.Exists(dir)) return;

        foreach (var file in Directory.GetFiles(dir, "*.sql"))
        {
            var table = Path.GetFileNameWithoutExtension(file);
            var exists = await ScalarCountAsync(connection,
                "SELECT COUNT(*) FROM sys.tables WHERE name = @n", ("@n", table), cancellationToken) > 0;
            if (exists) continue;

            var sql = await File.ReadAllTextAsync(file, cancellationToken);
            // Runs as written with no CREATE OR ALTER rewrite, and outside TryExecuteAsync, so a
            // failing table script ends provisioning.
            await ExecuteScriptAsync(connection, sql, false, cancellationToken);
        }
    }

    private async Task ApplyTableColumnUpdatesAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
    {
        var dir = Path.Combine(assets, "TABLEUPDATE");
        if (!Directory.Exists(dir)) return;

        // Each XML file lists columns for the table named by the file. Its rows need COLUMN_NAME,
        // TYPE_NAME, PRECISION and COLUMN_DEF; if one of those columns is absent, the DataRow
        // indexer throws.
        foreach (var file in Directory.GetFiles(dir, "*.xml"))
        {
            var table = Path.GetFileNameWithoutExtension(file);
            var doc = ReadXmlTable(file);
            if (doc == null) continue;

            foreach (DataRow row in doc.Rows)
            {
                var column = Convert.ToString(row["COLUMN_NAME"]);
                var type = Convert.ToString(row["TYPE_NAME"]) ?? "";
                var precision = Convert.ToString(row["PRECISION"]);
                var defVal = Convert.ToString(row["COLUMN_DEF"]);
                if (string.IsNullOrWhiteSpace(column)) continue;

                // When the table does not exist, OBJECT_ID gives NULL and the count is 0, so the
                // ALTER is still attempted and its failure is logged.
                var exists = await ScalarCountAsync(connection,
                    "SELECT COUNT(*) FROM syscolumns WHERE id = OBJECT_ID(@t) AND name = @c",
                    cancellationToken, ("@t", table), ("@c", column)) > 0;
                if (exists) continue;

                // Only types ending in varchar get a length: nvarchar with PRECISION 50 gives
                // nvarchar(50), while int or decimal get none, so decimal takes SQL Server's
                // default precision.
                var length = type.EndsWith("varchar", StringComparison.OrdinalIgnoreCase) ? $"({precision})" : "";
                // For table Stok, column Aciklama, type nvarchar, precision 50 and COLUMN_DEF ''
                // this builds ALTER TABLE [Stok] ADD [Aciklama] nvarchar(50) NULL CONSTRAINT
                // [Stok_Aciklama_Default] DEFAULT ''. COLUMN_DEF is inserted verbatim as a SQL
                // expression, so it must already carry its own quotes or parentheses.
                var alter = $"ALTER TABLE [{table}] ADD [{column}] {type}{length} NULL " +
                            $"CONSTRAINT [{table}_{column}_Default] DEFAULT {defVal}";
                // A failure, such as a constraint name that already exists, is logged, and the
                // next column is still tried.
                await TryExecuteAsync(connection, alter, cancellationToken);
            }
        }
    }

    /// <summary>
    /// TABLE_DEFAULT_VALUE files keep one statement per row in Column1, and TABLE_INDEX files keep
    /// theirs in String; both go through the same runner.
    /// </summary>
    private Task ApplyDefaultValuesAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
        => ApplyXmlScriptColumnAsync(connection, Path.Combine(assets, "TABLE_DEFAULT_VALUE"), "Column1", cancellationToken);

    private Task ApplyIndexesAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
        => ApplyXmlScriptColumnAsync(connection, Path.Combine(assets, "TABLE_INDEX"), "String", cancellationToken);

    /// <summary>Applies each row of each XML asset file as a standalone SQL statement.</summary>
    private async Task ApplyXmlScriptColumnAsync(SqlConnection connection, string dir, string scriptColumn, CancellationToken cancellationToken)
    {
        // Files without the named column are skipped whole. Each non-blank cell is sent as a
        // single batch with no GO splitting, and each failure is logged without stopping the rest.
        if (!Directory.Exists(dir)) return;

        foreach (var file in Directory.GetFiles(dir, "*.xml"))
        {
            var doc = ReadXmlTable(file);
            if (doc == null || !doc.Columns.Contains(scriptColumn)) continue;

            foreach (DataRow row in doc.Rows)
            {
                var sql = Convert.ToString(row[scriptColumn]);
                if (string.IsNullOrWhiteSpace(sql)) continue;
                await TryExecuteAsync(connection, sql, cancellationToken);
            }
        }
    }

    /// <summary>
    /// Passing true rewrites plain CREATE of procedures, functions, views and triggers to CREATE OR
    /// ALTER, so a rerun replaces existing objects instead of failing on them.
    /// </summary>
    private async Task ApplyScriptFolderAsync(SqlConnection connection, string dir, CancellationToken cancellationToken)
    {
        if (!Directory.Exists(dir)) return;

        foreach (var file in Directory.GetFiles(dir, "*.sql"))
        {
            var sql = await File.ReadAllTextAsync(file, cancellationToken);
            await ExecuteScriptAsync(connection, sql, true, cancellationToken);
        }
    }

    // -------------------------------------------------------------------------------------
    // Seed data
    // -------------------------------------------------------------------------------------

    /// <summary>Ensures the default "Adet" unit exists in Birimler.</summary>
    private async Task SeedBirimlerAsync(SqlConnection connection, CancellationToken cancellationToken)
    {
        // The subquery count makes the SELECT return one row or none, so at most one 'AD' row is
        // added and later runs add nothing.
        const string sql = "INSERT INTO Birimler (BirimAdi,BirimKodu) SELECT 'Adet','AD' " +
                           "WHERE (SELECT COUNT(*) FROM Birimler B WITH (NOLOCK) WHERE B.BirimKodu = 'AD') = 0";
        await TryExecuteAsync(connection, sql, cancellationToken);
    }

    private async Task SeedParametersAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
    {
        // Keyed on Modul plus ParametreAdi: an existing pair keeps its current Deger, so XML
        // values never overwrite settings already in the database.
        var doc = ReadXmlTable(Path.Combine(assets, "PARAMETERS", "Parameters.xml"));
        if (doc == null) return;

        foreach (DataRow row in doc.Rows)
        {
            var modul = Convert.ToString(row["Modul"]);
            var parametreAdi = Convert.ToString(row["ParametreADi"]);
            var deger = Convert.ToString(row["Deger"]);

            var exists = await ScalarCountAsync(connection,
                "SELECT COUNT(*) FROM Parametreler WHERE Modul = @m AND ParametreAdi = @p",
                cancellationToken, ("@m", modul), ("@p", parametreAdi)) > 0;
            if (exists) continue;

            await TryExecuteAsync(connection,
                "INSERT INTO Parametreler (Modul,ParametreAdi,Deger) VALUES (@m,@p,@d)",
                cancellationToken, ("@m", modul), ("@p", parametreAdi), ("@d", deger));
        }
    }

    private async Task SeedCountersAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
    {
        var doc = ReadXmlTable(Path.Combine(assets, "COUNTER", "Counter.xml"));
        if (doc == null) return;

        foreach (DataRow row in doc.Rows)
        {
            var tip = Convert.ToString(row["TIP"]);
            var belgeNo = Convert.ToString(row["BELGENO"]);

            // Only TIP decides existence, so an existing counter keeps its BELGENO, and a second
            // XML row with the same TIP is skipped after the first is inserted.
            var exists = await ScalarCountAsync(connection,
                "SELECT COUNT(*) FROM Sayaclar WHERE TIP = @t", cancellationToken, ("@t", tip)) > 0;
            if (exists) continue;

            await TryExecuteAsync(connection,
                "INSERT INTO Sayaclar (BELGENO,TIP) VALUES (@b,@t)",
                cancellationToken, ("@b", belgeNo), ("@t", tip));
        }
    }

    private async Task SeedCountriesCitiesDistrictsAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
    {
        // Each of the three files is optional and skipped when missing. Countries are keyed by
        // UlkeKod and cities by UlkeKodu plus SehirKod, and existing rows are never updated.
        var countries = ReadXmlTable(Path.Combine(assets, "COUNTRIES", "Countries.xml"));
        if (countries != null)
        {
            foreach (DataRow row in countries.Rows)
            {
                var kod = Convert.ToString(row["UlkeKod"]);
                var exists = await ScalarCountAsync(connection,
                    "SELECT COUNT(*) FROM Ulkeler WHERE UlkeKod = @k", cancellationToken, ("@k", kod)) > 0;
                if (exists) continue;
                await TryExecuteAsync(connection,
                    "INSERT INTO Ulkeler (UlkeKod,UlkeIsim,TelefonKodu) VALUES (@k,@i,@t)",
                    cancellationToken, ("@k", kod), ("@i", Convert.ToString(row["UlkeIsim"])), ("@t", Convert.ToString(row["TelefonKodu"])));
            }
        }

        var cities = ReadXmlTable(Path.Combine(assets, "CITIES", "Cities.xml"));
        if (cities != null)
        {
            foreach (DataRow row in cities.Rows)
            {
                var ulke = Convert.ToString(row["UlkeKodu"]);
                var sehirKod = Convert.ToString(row["SehirKod"]);
                var exists = await ScalarCountAsync(connection,
                    "SELECT COUNT(*) FROM Sehirler WHERE UlkeKodu = @u AND SehirKod = @s",
                    cancellationToken, ("@u", ulke), ("@s", sehirKod)) > 0;
                if (exists) continue;
                await TryExecuteAsync(connection,
                    "INSERT INTO Sehirler (SehirKod,SehirIsim,TelefonKodu,UlkeKodu) VALUES (@s,@i,@t,@u)",
                    cancellationToken, ("@s", sehirKod), ("@i", Convert.ToString(row["SehirIsim"])), ("@t", Convert.ToString(row["TelefonKodu"])), ("@u", ulke));
            }
        }

        var districts = ReadXmlTable(Path.Combine(assets, "DISTRICT", "District.xml"));
        if (districts != null)
        {
            foreach (DataRow row in districts.Rows)
            {
                var ilceIsim = Convert.ToString(row["IlceIsim"]);
                // Districts are keyed by IlceIsim alone, so two districts with the same name in
                // different cities end up as a single row, the first one inserted.
                var exists = await ScalarCountAsync(connection,
                    "SELECT COUNT(*) FROM Ilceler WHERE IlceIsim = @i", cancellationToken, ("@i", ilceIsim)) > 0;
                if (exists) continue;
                // The city is found by prefix: SehirIsim Ankara becomes the pattern Ankara%, and
                // the SehirlerID of the first row the query returns is used.
                var sehirId = await ScalarAsync(connection,
                    "SELECT SehirlerID FROM Sehirler WHERE SehirIsim LIKE @s", cancellationToken,
                    ("@s", Convert.ToString(row["SehirIsim"]) + "%"));
                // A district whose city is not found is skipped; every inserted district gets
                // UlkeKodu 'TR'.
                if (sehirId == null || sehirId == DBNull.Value) continue;
                await TryExecuteAsync(connection,
                    "INSERT INTO Ilceler (SehirID,UlkeKodu,IlceIsim) VALUES (@sid,'TR',@i)",
                    cancellationToken, ("@sid", sehirId), ("@i", ilceIsim));
            }
        }
    }

    /// <summary>
    /// Seeds the default currency ("TL", Türk Lirası) into a new tenant DB if absent, so
    /// cari/order creation has a selectable base currency without manual setup.
    /// </summary>
    private async Task SeedDefaultCurrencyAsync(SqlConnection connection, CancellationToken cancellationToken)
    {
        // Runs only when Dovizler is empty: any existing currency, TL or another, prevents the
        // insert.
        var total = await ScalarCountAsync(
            connection,
            "SELECT COUNT(*) FROM dbo.Dovizler WITH (NOLOCK)",
            cancellationToken);
        if (total > 0) return; // already has currencies

        const string insertCurrency =
            "INSERT INTO Dovizler (DovizKod,DovizIsim,Sira,Sec,Silindi) " +
            "VALUES ('TL',N'Türk Lirası',NULL,1,0)";

        await TryExecuteAsync(connection, insertCurrency, cancellationToken);
    }

    /// <summary>
    /// Seeds a default sube ("Merkez Şube") into a new tenant DB if absent
    /// (Cariler.SubelerID is the user's current sube; orders also rely on it).
    /// The Sirket row is looked up in the main database by company code.
    /// </summary>
    private async Task SeedDefaultBranchAsync(SqlConnection connection, string code, CancellationToken cancellationToken)
    {
        var total = await ScalarCountAsync(
            connection,
            "SELECT COUNT(*) FROM dbo.Subeler WITH (NOLOCK)",
            cancellationToken);
        if (total > 0) return; // already has branches

        // The Sirket lookup uses a three-part name into the FlapDb database, so that database must
        // be on the same server instance; the name cannot be a parameter, so it is checked and
        // bracketed.
        var flapDb = SqlIdentifier.EnsureSafeDatabaseName(ResolveFlapDatabaseName());

        var insertBranch =
            "INSERT INTO dbo.Subeler ([Aktif],[SirketID],[SubeKodu],[SubeAdi],[Yetkilisi],[Adres],[Il],[Ilce],[Ulke],[Telefon1],[Telefon2],[Faks],[KayitTarihi])\r\n" +
            "VALUES (1, (SELECT S.ID FROM [" + flapDb + "].dbo.Sirket S WITH (NOLOCK) WHERE S.SirketKodu = @code), 0, 'MERKEZ', N'Merkez \u015Eube', '', '', '', '', '', '', '', GETDATE())";

        var parameters = new (string, object)[] { ("@code", code) };
        await TryExecuteAsync(connection, insertBranch, cancellationToken, parameters);
    }

    /// <summary>
    /// Seeds the default "GENEL" musteri so the order/cash UI has a quick default selection
    /// instead of redundant per-order selection. Idempotent on CariKod='GENEL'. Depends on
    /// Subeler being seeded (call after SeedDefaultBranchAsync).
    /// </summary>
    private async Task SeedGeneralCustomerAsync(SqlConnection connection, CancellationToken cancellationToken)
    {
        var exists = await ScalarCountAsync(connection,
            "SELECT COUNT(*) FROM dbo.Cariler WITH (NOLOCK) WHERE CariKod = 'GENEL'",
            cancellationToken) > 0;
        if (exists) return; // already seeded

        // SubelerID comes from TOP (1) over Subeler. On a new database, right after
        // SeedDefaultBranchAsync, that is the MERKEZ row; if Subeler is empty the subquery gives
        // NULL.
        const string insertGeneral = @"
INSERT INTO Cariler
    (SubelerID,Durum,KayitTarihi,CariKod,CariIsim,HesapTuru,Kilitli,Dovizli,Iskonto1,VadeGunu,ListeFiyat,
     KrediAsimindaUyar,KrediAsimindaDurdur,CekSenetRiski,RiskLimiti,Cinsiyeti,KayitYapanTarihDB,KayitYapanKullanici,Silindi,ServisPersoneli)
VALUES
    ((SELECT TOP (1) S.SubelerID FROM Subeler S WITH (NOLOCK)),1,GETDATE(),'GENEL','GENEL','Y',0,0,0,0,0,0,0,0,0,'E',GETDATE(),'FLAP',0,0)";

        await TryExecuteAsync(connection, insertGeneral, cancellationToken);
    }

    private string ResolveFlapDatabaseName()
    {
        var connectionString = _configuration.GetConnectionString("FlapDb") ?? "";
        // For Server=db;Database=FlapMain;Trusted_Connection=True the group captures FlapMain; a
        // missing FlapDb string, or one using Initial Catalog, does not match and yields FLAP.
        var match = Regex.Match(connectionString, @"Database\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
        return match.Success ? match.Groups[1].Value.Trim() : "FLAP";
    }

    private async Task SeedLanguageAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
    {
        // Keyed on Modul plus Adres; an existing entry keeps its Deger, Dil and DefaultDeger.
        var doc = ReadXmlTable(Path.Combine(assets, "LANGUAGE", "Language.xml"));
        if (doc == null) return;

        foreach (DataRow row in doc.Rows)
        {
            var modul = Convert.ToString(row["Modul"]);
            var adres = Convert.ToString(row["Adres"]);

            var exists = await ScalarCountAsync(connection,
                "SELECT COUNT(*) FROM Dil WHERE Modul = @m AND Adres = @a",
                cancellationToken, ("@m", modul), ("@a", adres)) > 0;
            if (exists) continue;

            await TryExecuteAsync(connection,
                "INSERT INTO Dil (Modul,Adres,Deger,Dil,DefaultDeger) VALUES (@m,@a,@d,@dil,@def)",
                cancellationToken,
                ("@m", modul), ("@a", adres), ("@d", Convert.ToString(row["Deger"])),
                ("@dil", Convert.ToString(row["Dil"])), ("@def", Convert.ToString(row["DefaultDeger"])));
        }
    }

    private async Task SeedDesignsAsync(SqlConnection connection, string assets, CancellationToken cancellationToken)
    {
        var dir = Path.Combine(assets, "DESING_FILE");
        if (!Directory.Exists(dir)) return;

        // Every file in DESING_FILE is loaded as XML whatever its extension. Any exception for one
        // file, such as malformed XML or a failing existence query, is logged, and the loop moves
        // to the next file.
        foreach (var file in Directory.GetFiles(dir))
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(file);

                // Text returns the inner text of the first element with that tag anywhere in the
                // document, or an empty string; C# allows the local function to be declared after
                // these calls.
                var dizaynKodu = Text("DizaynKodu");
                var dizaynIsmi = Text("DizaynIsmi");
                var dizayn = Text("Dizayn");
                // A file is skipped only when both fields are blank. A file with a name but no
                // code is checked against DizaynKodu '', so at most one such design is inserted.
                if (string.IsNullOrWhiteSpace(dizaynKodu) && string.IsNullOrWhiteSpace(dizaynIsmi)) continue;

                var exists = await ScalarCountAsync(connection,
                    "SELECT COUNT(*) FROM Dizaynlar WHERE DizaynKodu = @k",
                    cancellationToken, ("@k", dizaynKodu)) > 0;
                if (exists) continue;

                await TryExecuteAsync(connection,
                    "INSERT INTO Dizaynlar (DizaynIsmi,Dizayn,DizaynKodu,KayitYapanKullanici,Silindi) VALUES (@i,@d,@k,'admin',0)",
                    cancellationToken, ("@i", dizaynIsmi), ("@d", dizayn), ("@k", dizaynKodu));

                string Text(string name) => doc.GetElementsByTagName(name).Count > 0 ? doc.GetElementsByTagName(name)[0]!.InnerText : "";
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Dizayn aktarımı atlandı: {File}", file);
            }
        }
    }

    // -------------------------------------------------------------------------------------
    // SQL script helpers
    // -------------------------------------------------------------------------------------

    private string ResolveAssetsRoot()
    {
        // A configured DbProvisioning:AssetsPath takes precedence; otherwise the root is
        // Assets/DbProvisioning under the application base directory. Only the root must exist,
        // and each step skips its own subfolder or file when absent.
        var configured = _configuration["DbProvisioning:AssetsPath"];
        var root = !string.IsNullOrWhiteSpace(configured)
            ? configured!
            : Path.Combine(AppContext.BaseDirectory, "Assets", "DbProvisioning");

        if (!Directory.Exists(root))
            throw new DirectoryNotFoundException(
                $"Veritabanı sağlama varlık klasörü bulunamadı: '{root}'. " +
                $"IDSql varlıklarını bu klasöre kopyalayın veya 'DbProvisioning:AssetsPath' ayarını yapın.");

        return root;
    }

    private static DataTable? ReadXmlTable(string path)
    {
        // Returns null only for a missing file, which every caller treats as nothing to apply;
        // ReadXml errors are not caught here and reach the caller.
        if (!File.Exists(path)) return null;
        var table = new DataTable();
        table.ReadXml(path);
        return table;
    }

    /// <summary>Splits a script on GO batch separators and executes each batch (skipping empty ones).</summary>
    private async Task ExecuteScriptAsync(SqlConnection connection, string script, bool makeIdempotent, CancellationToken cancellationToken)
    {
        // Batches run in order on the shared connection. Blank batches, such as the text after a
        // trailing GO, are skipped because a command with empty text cannot be executed.
        foreach (var batch in SplitOnGo(script))
        {
            if (string.IsNullOrWhiteSpace(batch)) continue;
            var sql = makeIdempotent ? ApplyCreateOrAlter(batch) : batch;
            await ExecuteRawAsync(connection, sql, cancellationToken);
        }
    }

    private static string ApplyCreateOrAlter(string batch)
    {
        // CREATE PROCEDURE dbo.X becomes CREATE OR ALTER PROCEDURE dbo.X, and PROC, FUNCTION, VIEW
        // and TRIGGER are handled the same way. The lookahead leaves an existing CREATE OR ALTER
        // alone, and CREATE TABLE or INDEX are untouched. Every match is rewritten, including ones
        // inside comments or strings, and a match taking over 5 seconds throws
        // RegexMatchTimeoutException.
        return Regex.Replace(
            batch,
            @"\bCREATE\s+(?!OR\s+ALTER\b)(PROC(?:EDURE)?|FUNCTION|VIEW|TRIGGER)\b",
            "CREATE OR ALTER $1",
            RegexOptions.IgnoreCase,
            TimeSpan.FromSeconds(5));
    }

    /// <summary>
    /// Any exception is caught and logged with at most the first 120 characters of the SQL, and the
    /// caller carries on. A failed seed or ALTER therefore leaves that row or column absent until a
    /// later run adds it.
    /// </summary>
    private async Task TryExecuteAsync(SqlConnection connection, string sql, CancellationToken cancellationToken, params (string Name, object? Value)[] parameters)
    {
        try
        {
            await ExecuteRawAsync(connection, sql, cancellationToken, parameters);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Sağlama adımı atlandı: {Sql}", sql.Length > 120 ? sql[..120] : sql);
        }
    }

    /// <summary>
    /// A null value is sent as DBNull.Value, because SqlClient treats a parameter whose Value is
    /// null as not supplied. AddWithValue infers the SQL type from the .NET value, so strings go as
    /// nvarchar.
    /// </summary>
    private static async Task ExecuteRawAsync(SqlConnection connection, string sql, CancellationToken cancellationToken, params (string Name, object? Value)[] parameters)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.CommandTimeout = CommandTimeoutSeconds;
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        await command.ExecuteNonQueryAsync(cancellationToken);
    }

    private static async Task<int> ScalarCountAsync(SqlConnection connection, string sql, CancellationToken cancellationToken, params (string Name, object? Value)[] parameters)
    {
        // A null scalar, as from a query that returns no rows, counts as 0.
        return Convert.ToInt32(await ScalarAsync(connection, sql, cancellationToken, parameters) ?? 0);
    }

    /// <summary>
    /// Takes the single parameter before the token so CreateTablesAsync can pass them in that
    /// order; it forwards to the params overload.
    /// </summary>
    private static Task<int> ScalarCountAsync(SqlConnection connection, string sql, (string Name, object? Value) parameter, CancellationToken cancellationToken)
        => ScalarCountAsync(connection, sql, cancellationToken, parameter);

    /// <summary>
    /// Returns the first column of the first row: null when no rows come back, or DBNull.Value for
    /// a SQL NULL. The district seeding checks for both.
    /// </summary>
    private static async Task<object?> ScalarAsync(SqlConnection connection, string sql, CancellationToken cancellationToken, params (string Name, object? Value)[] parameters)
    {
        await using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.CommandTimeout = CommandTimeoutSeconds;
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        return await command.ExecuteScalarAsync(cancellationToken);
    }

    private static IEnumerable<string> SplitOnGo(string script)
    {
        // Line endings are normalised first, so CRLF and LF files split alike.
        var lines = script.Replace("\r\n", "\n").Split('\n');
        var batch = new List<string>();
        foreach (var line in lines)
        {
            // Only a line that is exactly GO after trimming separates batches; GO 2 or GO; stays
            // in the batch text. For CREATE VIEW v, a GO line, CREATE PROC p, and a final GO plus
            // newline, the batches are the view, the procedure and a blank one.
            if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
            {
                yield return string.Join("\n", batch);
                batch.Clear();
            }
            else
            {
                batch.Add(line);
            }
        }

        // Lines after the last GO form the final batch. A script ending in GO with no newline
        // yields nothing more, while one ending in GO and a newline yields a blank batch that
        // ExecuteScriptAsync skips.
        if (batch.Count > 0)
            yield return string.Join("\n", batch);
    }
}
