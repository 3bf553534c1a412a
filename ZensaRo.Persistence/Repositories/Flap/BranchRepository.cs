/*
 * Reads and writes rows of dbo.Subeler in one company's own database through plain ADO.NET
 * commands. Every public method takes a company code, passes it to
 * SqlIdentifier.EnsureSafeDatabaseName, and turns it into a connection string through the injected
 * factory. Each method opens its own connection and command, and these are disposed when the
 * method returns. Inserts and updates fill their parameters from one shared builder, and every
 * read goes through one row mapper, so the column names used there must match the SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence.Common;
using Microsoft.Data.SqlClient;

namespace ZensaRo.Persistence.Repositories.Flap
{
    public class BranchRepository : IBranchRepository
    {
        /// <summary>
        /// Set once in the constructor; it maps a company code to a connection string for that
        /// company's database.
        /// </summary>
        private readonly ICompanyDatabaseConnectionFactory _connectionFactory;

        public BranchRepository(ICompanyDatabaseConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        public async Task<IReadOnlyList<Sube>> GetByCompanyAsync(string companyCode, CancellationToken cancellationToken = default)
        {
            // The company code is checked before it is used to build the connection string.
            SqlIdentifier.EnsureSafeDatabaseName(companyCode);
            var result = new List<Sube>();
            // Each call opens a fresh connection; ADO.NET pooling reuses physical connections for
            // identical connection strings.
            await using var connection = new SqlConnection(_connectionFactory.BuildForCompany(companyCode));
            await connection.OpenAsync(cancellationToken);
            await using var command = connection.CreateCommand();
            // Rows come back ordered by SubeKodu. WITH (NOLOCK) reads without waiting on locks, so
            // rows from uncommitted transactions can appear.
            command.CommandText = "SELECT * FROM dbo.Subeler WITH (NOLOCK) ORDER BY SubeKodu";
            await using var reader = await command.ExecuteReaderAsync(cancellationToken);
            while (await reader.ReadAsync(cancellationToken))
            {
                result.Add(Map(reader));
            }

            return result;
        }

        public async Task<Sube?> GetAsync(string companyCode, int subelerId, CancellationToken cancellationToken = default)
        {
            SqlIdentifier.EnsureSafeDatabaseName(companyCode);
            await using var connection = new SqlConnection(_connectionFactory.BuildForCompany(companyCode));
            await connection.OpenAsync(cancellationToken);
            await using var command = connection.CreateCommand();
            command.CommandText = "SELECT * FROM dbo.Subeler WITH (NOLOCK) WHERE SubelerID = @id";
            command.Parameters.AddWithValue("@id", subelerId);
            await using var reader = await command.ExecuteReaderAsync(cancellationToken);
            // Only the first row is mapped, and null is returned when no row has that id.
            return await reader.ReadAsync(cancellationToken) ? Map(reader) : null;
        }

        public async Task<int> CreateAsync(string companyCode, Sube branch, CancellationToken cancellationToken = default)
        {
            SqlIdentifier.EnsureSafeDatabaseName(companyCode);
            await using var connection = new SqlConnection(_connectionFactory.BuildForCompany(companyCode));
            await connection.OpenAsync(cancellationToken);
            await using var command = connection.CreateCommand();
            // The INSERT and the SELECT of SCOPE_IDENTITY run as one batch on one command, so
            // ExecuteScalarAsync returns the new SubelerID. KayitTarihi comes from the server's
            // GETDATE() and not from the branch object.
            command.CommandText = @"
INSERT INTO dbo.Subeler
    ([Aktif],[SirketID],[SubeKodu],[SubeAdi],[Yetkilisi],[Adres],[Il],[Ilce],[Ulke],[Telefon1],[Telefon2],[Faks],[KayitTarihi])
VALUES
    (@Aktif,@SirketID,@SubeKodu,@SubeAdi,@Yetkilisi,@Adres,@Il,@Ilce,@Ulke,@Telefon1,@Telefon2,@Faks,GETDATE());
SELECT CAST(SCOPE_IDENTITY() AS int);";
            AddBranchParameters(command, branch);
            var id = await command.ExecuteScalarAsync(cancellationToken);
            return Convert.ToInt32(id);
        }

        public async Task UpdateAsync(string companyCode, Sube branch, CancellationToken cancellationToken = default)
        {
            SqlIdentifier.EnsureSafeDatabaseName(companyCode);
            await using var connection = new SqlConnection(_connectionFactory.BuildForCompany(companyCode));
            await connection.OpenAsync(cancellationToken);
            await using var command = connection.CreateCommand();
            // SirketID and KayitTarihi are left out of the SET list, so they keep their stored
            // values. The @SirketID parameter from AddBranchParameters is added but never used
            // here.
            command.CommandText = @"
UPDATE dbo.Subeler SET
    [Aktif]=@Aktif,[SubeKodu]=@SubeKodu,[SubeAdi]=@SubeAdi,[Yetkilisi]=@Yetkilisi,[Adres]=@Adres,
    [Il]=@Il,[Ilce]=@Ilce,[Ulke]=@Ulke,[Telefon1]=@Telefon1,[Telefon2]=@Telefon2,[Faks]=@Faks
WHERE SubelerID = @SubelerID";
            AddBranchParameters(command, branch);
            // When no row has this id the update affects nothing, and the row count is not
            // checked, so nothing signals it.
            command.Parameters.AddWithValue("@SubelerID", branch.SubelerID);
            await command.ExecuteNonQueryAsync(cancellationToken);
        }

        public async Task DeleteAsync(string companyCode, int subelerId, CancellationToken cancellationToken = default)
        {
            SqlIdentifier.EnsureSafeDatabaseName(companyCode);
            await using var connection = new SqlConnection(_connectionFactory.BuildForCompany(companyCode));
            await connection.OpenAsync(cancellationToken);
            await using var command = connection.CreateCommand();
            // Deleting an id that does not exist affects no rows and raises no error here.
            command.CommandText = "DELETE FROM dbo.Subeler WHERE SubelerID = @id";
            command.Parameters.AddWithValue("@id", subelerId);
            await command.ExecuteNonQueryAsync(cancellationToken);
        }

        public async Task<bool> CodeExistsAsync(string companyCode, int subeKodu, int? excludeSubelerId, CancellationToken cancellationToken = default)
        {
            SqlIdentifier.EnsureSafeDatabaseName(companyCode);
            await using var connection = new SqlConnection(_connectionFactory.BuildForCompany(companyCode));
            await connection.OpenAsync(cancellationToken);
            await using var command = connection.CreateCommand();
            // With a null exclusion the second test is always true and every row counts. Otherwise
            // the row with that id is skipped, so an edit can check its own code without matching
            // itself. Example: if only id 7 holds code 3, excluding 7 gives a count of 0 and
            // false, and no exclusion gives 1 and true.
            command.CommandText = "SELECT COUNT(*) FROM dbo.Subeler WITH (NOLOCK) WHERE SubeKodu = @code AND (@exclude IS NULL OR SubelerID <> @exclude)";
            command.Parameters.AddWithValue("@code", subeKodu);
            // A null exclusion is sent as DBNull.Value so that the @exclude IS NULL test sees SQL
            // NULL.
            command.Parameters.AddWithValue("@exclude", excludeSubelerId ?? (object)DBNull.Value);
            var count = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
            return count > 0;
        }

        /// <summary>
        /// Adds the twelve column parameters shared by the INSERT and the UPDATE. Each null
        /// property becomes DBNull.Value, so that column is written as NULL.
        /// </summary>
        private static void AddBranchParameters(SqlCommand command, Sube branch)
        {
            command.Parameters.AddWithValue("@Aktif", branch.Aktif ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@SirketID", branch.SirketID ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@SubeKodu", branch.SubeKodu ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@SubeAdi", branch.SubeAdi ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@Yetkilisi", branch.Yetkilisi ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@Adres", branch.Adres ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@Il", branch.Il ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@Ilce", branch.Ilce ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@Ulke", branch.Ulke ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@Telefon1", branch.Telefon1 ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@Telefon2", branch.Telefon2 ?? (object)DBNull.Value);
            command.Parameters.AddWithValue("@Faks", branch.Faks ?? (object)DBNull.Value);
        }

        /// <summary>
        /// Builds a Sube from the current row by column name. SubelerID is converted directly, so a
        /// NULL there would throw. Nullable numbers go through GetValue, and Aktif is kept only
        /// when the stored value is a bool. The string columns use as string, which yields null for
        /// DBNull. The phone and fax values are also trimmed at both ends, so ' 555 ' becomes
        /// '555'.
        /// </summary>
        private static Sube Map(SqlDataReader reader) => new()
        {
            SubelerID = Convert.ToInt32(reader["SubelerID"]),
            Aktif = GetValue(reader, "Aktif") is bool aktif ? aktif : null,
            SirketID = GetValue(reader, "SirketID") is { } sirketId ? Convert.ToInt32(sirketId) : null,
            SubeKodu = GetValue(reader, "SubeKodu") is { } subeKodu ? Convert.ToInt32(subeKodu) : null,
            SubeAdi = reader["SubeAdi"] as string,
            Yetkilisi = reader["Yetkilisi"] as string,
            Adres = reader["Adres"] as string,
            Il = reader["Il"] as string,
            Ilce = reader["Ilce"] as string,
            Ulke = reader["Ulke"] as string,
            Telefon1 = (reader["Telefon1"] as string)?.Trim(),
            Telefon2 = (reader["Telefon2"] as string)?.Trim(),
            Faks = (reader["Faks"] as string)?.Trim()
        };

        /// <summary>
        /// Returns null for a NULL column and the raw value otherwise. GetOrdinal throws when the
        /// result has no column with that name.
        /// </summary>
        private static object? GetValue(SqlDataReader reader, string name)
        {
            var ordinal = reader.GetOrdinal(name);
            return reader.IsDBNull(ordinal) ? null : reader.GetValue(ordinal);
        }
    }
}
