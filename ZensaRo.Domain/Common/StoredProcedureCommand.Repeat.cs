/*
 * Plain data for one procedure call, filled by StoredProcedureCommandBuilder. It holds parameter
 * maps keyed by @-prefixed names, an optional timeout, and CommandType, which defaults to
 * StoredProcedure.
 */
using System.Collections.Generic;
using System.Data;

namespace ZensaRo.Domain.Common
{
    /// <summary>
    /// Modell für die Ausführung von Stored Procedures
    /// </summary>
    public class StoredProcedureCommand
    {
        public string ProcedureName { get; set; }
        public Dictionary<string, object> InputParameters { get; set; } = new();
        public Dictionary<string, SqlParameterInfo> OutputParameters { get; set; } = new();
        public Dictionary<string, SqlParameterInfo> InputOutputParameters { get; set; } = new();
        public int? TimeoutSeconds { get; set; }
        public CommandType CommandType { get; set; } = CommandType.StoredProcedure;

        /// <summary>
        /// Type metadata for output and input-output parameters. Size, Precision and Scale are null
        /// when unset, and the builder sets Value only for input-output entries.
        /// </summary>
        public class SqlParameterInfo
        {
            public SqlDbType SqlDbType { get; set; }
            public int? Size { get; set; }
            public byte? Precision { get; set; }
            public byte? Scale { get; set; }
            public object Value { get; set; }
        }
    }
}
