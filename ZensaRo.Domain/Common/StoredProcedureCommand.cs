/*
 * Carries what is needed for one stored procedure call: the procedure name, an optional timeout, a
 * command type that defaults to StoredProcedure, and three dictionaries keyed by parameter name.
 * Input parameters hold raw values, while output and input-output parameters hold SqlParameterInfo
 * with the SQL type and sizing. The dictionaries start empty, so they are never null unless
 * replaced.
 */
using System.Data;

namespace ZensaRo.Domain.Common;

/// <summary>
/// Stored procedure çağırmak için gerekli bilgileri taşır.
/// </summary>
public class StoredProcedureCommand
{
    /// <summary>
    /// Stored procedure adı
    /// </summary>
    public string ProcedureName { get; set; } = null!;

    /// <summary>
    /// Command timeout (saniye). Null ise varsayılan kullanılır
    /// </summary>
    public int? TimeoutSeconds { get; set; }

    /// <summary>
    /// Command type. Default: StoredProcedure
    /// </summary>
    public CommandType CommandType { get; set; } = CommandType.StoredProcedure;

    /// <summary>
    /// Input parametreleri
    /// </summary>
    public Dictionary<string, object?> InputParameters { get; set; } = new();

    /// <summary>
    /// Output parametreleri
    /// </summary>
    public Dictionary<string, SqlParameterInfo> OutputParameters { get; set; } = new();

    /// <summary>
    /// Input-output parametreleri
    /// </summary>
    public Dictionary<string, SqlParameterInfo> InputOutputParameters { get; set; } = new();

    /// <summary>
    /// SQL parametre bilgisi
    /// </summary>
    public class SqlParameterInfo
    {
        /// <summary>
        /// Non-nullable, so an unset SqlDbType holds the enum's default value, SqlDbType.BigInt.
        /// </summary>
        public SqlDbType SqlDbType { get; set; }
        public int? Size { get; set; }
        public byte? Precision { get; set; }
        public byte? Scale { get; set; }
        /// <summary>
        /// Value holds the value supplied for the entry; it is nullable, so an output-only entry
        /// can leave it unset.
        /// </summary>
        public object? Value { get; set; }
    }
}
