/*
 * Carries the rows, output parameter values, affected row count and success state of one procedure
 * call. Output lookups accept names with or without @.
 */
using System;
using System.Collections.Generic;

namespace ZensaRo.Domain.Common
{
    /// <summary>
    /// Ergebnis einer Stored Procedure
    /// </summary>
    public class StoredProcedureResult<T>
    {
        public IEnumerable<T> Data { get; set; } = new List<T>();
        public Dictionary<string, object> OutputValues { get; set; } = new();
        public int RowsAffected { get; set; }
        public bool IsSuccess { get; set; } = true;
        public string ErrorMessage { get; set; }

        public TOutput GetOutputValue<TOutput>(string parameterName)
        {
            // Stelle sicher, dass @ vorhanden ist für Suche
            var paramName = parameterName.StartsWith("@") ? parameterName : $"@{parameterName}";

            if (OutputValues.TryGetValue(paramName, out var value))
            {
                // A missing key, null and DBNull all return default, so for int they read as 0.
                // HasOutputValue tells a missing key apart from a stored NULL.
                if (value == null || value == DBNull.Value)
                    return default;

                // For example, a stored long 42 read as int gives 42. A value outside the target's
                // range throws OverflowException, and a Nullable<T> target makes
                // Convert.ChangeType throw InvalidCastException.
                return (TOutput)Convert.ChangeType(value, typeof(TOutput));
            }
            return default;
        }

        public bool HasOutputValue(string parameterName)
        {
            var paramName = parameterName.StartsWith("@") ? parameterName : $"@{parameterName}";
            return OutputValues.ContainsKey(paramName);
        }
    }
}
