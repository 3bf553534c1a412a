/*
 * Turns a dictionary of ParamSpec entries, keyed by parameter name, into SqlParameter objects
 * ready to attach to a command. Each spec is copied onto a new SqlParameter. Optional type
 * settings are applied only when present, so SqlClient infers whatever is left unset.
 */
using Microsoft.Data.SqlClient;
using System.Data;

namespace ZensaRo.Domain.Common;

public static class ParamsecExtensions
{
    /// <summary>
    /// ParamSpec sözlüğünü SqlParameter[] formatına çevirir.
    /// </summary>
    public static SqlParameter[] ToSqlParameters(this IDictionary<string, ParamSpec> parameters)
    {
        // An empty dictionary yields an empty array, and the array order follows the dictionary's
        // enumeration order.
        var list = new List<SqlParameter>();

        foreach (var kvp in parameters)
        {
            var name = kvp.Key;
            var spec = kvp.Value;

            // A null Value is sent as DBNull.Value, which the database reads as NULL.
            var sp = new SqlParameter(name, spec.Value ?? DBNull.Value)
            {
                Direction = spec.Direction
            };

            if (spec.DbType.HasValue)
                sp.DbType = spec.DbType.Value;

            // SqlDbType is applied after DbType, so when a spec sets both, the SqlDbType setting
            // wins.
            if (spec.SqlDbType.HasValue)
                sp.SqlDbType = spec.SqlDbType.Value;

            if (spec.Size.HasValue)
                sp.Size = spec.Size.Value;

            if (spec.Precision.HasValue)
                sp.Precision = spec.Precision.Value;

            if (spec.Scale.HasValue)
                sp.Scale = spec.Scale.Value;

            // TypeName is needed for Structured (table-valued) parameters, and it is skipped when
            // null or empty.
            if (!string.IsNullOrEmpty(spec.TypeName))
                sp.TypeName = spec.TypeName;

            list.Add(sp);
        }

        return list.ToArray();
    }
}
