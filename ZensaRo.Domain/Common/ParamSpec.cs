/*
 * Immutable description of one stored-procedure parameter: its value, optional DbType or
 * SqlDbType, size, precision, scale, direction and table type name. ParamHelpers builds the common
 * cases, each fixing the DbType and leaving the other settings null. For example, NVarChar("abc",
 * 50) gives DbType.String, Size 50 and Direction Input. TableValuedParameter instead sets
 * SqlDbType.Structured with a type name and no DbType. ToSqlParameters then copies these settings
 * onto SqlParameter objects.
 */
using System.Data;

namespace ZensaRo.Domain.Common;

/// <summary>
/// Stored procedure parametreleri için type-safe parametre wrapper'ı.
/// SQL injection koruması için kullanılır.
/// </summary>
public sealed class ParamSpec
{
    /// <summary>
    /// Never null after construction, because the constructor replaces null with DBNull.Value.
    /// </summary>
    public object? Value { get; }
    public DbType? DbType { get; }
    public int? Size { get; }
    public byte? Precision { get; }
    public byte? Scale { get; }
    /// <summary>
    /// Defaults to Input; no helper sets Output or InputOutput, so those directions must be passed
    /// to the constructor explicitly.
    /// </summary>
    public ParameterDirection Direction { get; }
    public SqlDbType? SqlDbType { get; }
    public string? TypeName { get; }

    /// <summary>
    /// All properties are get-only, so a spec cannot change after it is built.
    /// </summary>
    public ParamSpec(
        object? value,
        DbType? dbType = null,
        int? size = null,
        byte? precision = null,
        byte? scale = null,
        ParameterDirection direction = ParameterDirection.Input,
        SqlDbType? sqlDbType = null,
        string? typeName = null)
    {
        // Storing DBNull here means that a helper called with null, such as Int32(null), still
        // yields a spec whose Value is DBNull rather than null.
        Value = value ?? DBNull.Value;
        DbType = dbType;
        Size = size;
        Precision = precision;
        Scale = scale;
        Direction = direction;
        SqlDbType = sqlDbType;
        TypeName = typeName;
    }
}

/// <summary>
/// ParamSpec oluşturmak için helper metodlar
/// </summary>
public static class ParamHelpers
{
    /// <summary>
    /// String parametresi (NVARCHAR)
    /// </summary>
    public static ParamSpec NVarChar(string? value, int? size = null)
        => new ParamSpec(value, DbType.String, size: size);

    /// <summary>
    /// Decimal parametresi
    /// </summary>
    public static ParamSpec DecimalNumber(decimal? value, byte? precision = null, byte? scale = null)
        => new ParamSpec(value, DbType.Decimal, precision: precision, scale: scale);

    /// <summary>
    /// Int parametresi
    /// </summary>
    public static ParamSpec Int32(int? value)
        => new ParamSpec(value, DbType.Int32);

    /// <summary>
    /// Long parametresi
    /// </summary>
    public static ParamSpec Int64(long? value)
        => new ParamSpec(value, DbType.Int64);

    /// <summary>
    /// BIT parametresi
    /// </summary>
    public static ParamSpec BooleanBit(bool? value)
        => new ParamSpec(value, DbType.Boolean);

    /// <summary>
    /// DateTime parametresi
    /// </summary>
    public static ParamSpec DateTime2(DateTime? value)
        => new ParamSpec(value, DbType.DateTime2);

    /// <summary>
    /// TimeSpan parametresi
    /// </summary>
    public static ParamSpec TimeSpan(System.TimeSpan? value)
        => new ParamSpec(value, DbType.Time);

    /// <summary>
    /// Binary veri parametresi
    /// </summary>
    public static ParamSpec VarBinary(byte[]? value)
        => new ParamSpec(value, DbType.Binary);

    /// <summary>
    /// DataTable parametresi (Table-Valued Parameter)
    /// </summary>
    public static ParamSpec TableValuedParameter(DataTable? table, string typeName)
        => new ParamSpec(
            table,
            direction: ParameterDirection.Input,
            sqlDbType: SqlDbType.Structured,
            typeName: typeName);
}
