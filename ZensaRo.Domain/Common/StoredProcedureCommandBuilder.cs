/*
 * Collects a stored procedure's name, its input, output and input-output parameters and its
 * timeout into one StoredProcedureCommand through chained calls, each of which returns the same
 * builder. Every parameter name is stored with a leading @, added when it is missing, so "Id" and
 * "@Id" end up as the same key and the later write wins. Null input values are stored as
 * DBNull.Value. Build hands out the command the builder has been filling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection; // Für Reflection

namespace ZensaRo.Domain.Common
{
    /// <summary>
    /// Builder-Pattern für StoredProcedureCommand
    /// </summary>
    public class StoredProcedureCommandBuilder
    {
        /// <summary>
        /// This is the one command that every call changes. It is created in the constructor, so it
        /// is never null.
        /// </summary>
        private readonly StoredProcedureCommand _command;

        /// <summary>
        /// procedureName is stored without any check, so a null or empty name passes straight into
        /// the command.
        /// </summary>
        public StoredProcedureCommandBuilder(string procedureName)
        {
            _command = new StoredProcedureCommand { ProcedureName = procedureName };
        }

        public StoredProcedureCommandBuilder WithParameter(string name, object value)
        {
            // Stelle sicher, dass @ vorhanden ist
            var paramName = name.StartsWith("@") ? name : $"@{name}";
            // A null value is stored as DBNull.Value, the ADO.NET marker for a database NULL.
            _command.InputParameters[paramName] = value ?? DBNull.Value;
            return this;
        }

        /// <summary>
        /// Only the exact type Dictionary&lt;string, object&gt; is copied as a dictionary. Any
        /// other object, including other dictionary types, has its public properties turned into
        /// parameters. A null argument leaves the command unchanged. An argument that is statically
        /// typed as Dictionary&lt;string, object&gt; binds to the dictionary overload instead.
        /// </summary>
        public StoredProcedureCommandBuilder WithParameters(object parametersObject)
        {
            if (parametersObject == null)
                return this;

            // Wenn es bereits ein Dictionary ist, direkt verwenden
            if (parametersObject is Dictionary<string, object> dict)
            {
                foreach (var kvp in dict)
                {
                    var paramName = kvp.Key.StartsWith("@") ? kvp.Key : $"@{kvp.Key}";
                    _command.InputParameters[paramName] = kvp.Value ?? DBNull.Value;
                }
                return this;
            }

            // Ansonsten: Anonymen Typ per Reflection in Dictionary konvertieren
            var type = parametersObject.GetType();
            // For example, new { Id = 5, Name = (string)null } adds @Id = 5 and @Name =
            // DBNull.Value. Inherited public instance properties are included as well.
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue without index arguments would throw for
                // them.
                if (property.GetIndexParameters().Length == 0) // Keine indizierten Properties
                {
                    var value = property.GetValue(parametersObject);
                    var paramName = $"@{property.Name}"; // Mit @ Prefix für SQL
                    _command.InputParameters[paramName] = value ?? DBNull.Value;
                }
            }

            return this;
        }

        public StoredProcedureCommandBuilder WithParametersWithDataType(object parametersObject)
        {
            if (parametersObject == null)
                return this;

            // Wenn es bereits ein Dictionary ist, direkt verwenden
            if (parametersObject is Dictionary<string, object> dict)
            {
                foreach (var kvp in dict)
                {
                    var paramName = kvp.Key.StartsWith("@") ? kvp.Key : $"@{kvp.Key}";
                    _command.InputParameters[paramName] = kvp.Value ?? DBNull.Value;
                }
                return this;
            }

            // Ansonsten: Anonymen Typ per Reflection in Dictionary konvertieren
            var type = parametersObject.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length == 0) // Keine indizierten Properties
                {
                    var value = property.GetValue(parametersObject);
                    var paramName = $"@{property.Name}"; // Mit @ Prefix für SQL
                    _command.InputParameters[paramName] = value ?? DBNull.Value;
                }
            }

            return this;
        }


        /// <summary>
        /// The compiler picks this overload whenever the argument is statically a
        /// Dictionary&lt;string, object&gt;. A null argument returns the builder unchanged, and
        /// keys get the @ prefix just as in WithParameter.
        /// </summary>
        public StoredProcedureCommandBuilder WithParameters(Dictionary<string, object> parameters)
        {
            if (parameters == null)
                return this;

            foreach (var param in parameters)
            {
                // Stelle sicher, dass @ vorhanden ist
                var paramName = param.Key.StartsWith("@") ? param.Key : $"@{param.Key}";
                _command.InputParameters[paramName] = param.Value ?? DBNull.Value;
            }

            return this;
        }

        /// <summary>
        /// Output entries carry only type metadata, so Value stays null. Size, precision and scale
        /// stay null unless they are given, as in WithOutputParameter("Total", SqlDbType.Decimal,
        /// precision: 18, scale: 2).
        /// </summary>
        public StoredProcedureCommandBuilder WithOutputParameter(
            string name,
            SqlDbType sqlDbType,
            int? size = null,
            byte? precision = null,
            byte? scale = null)
        {
            // Stelle sicher, dass @ vorhanden ist
            var paramName = name.StartsWith("@") ? name : $"@{name}";

            _command.OutputParameters[paramName] = new StoredProcedureCommand.SqlParameterInfo
            {
                SqlDbType = sqlDbType,
                Size = size,
                Precision = precision,
                Scale = scale
            };
            return this;
        }

        /// <summary>
        /// Input-output entries go into their own dictionary together with a value, where null
        /// becomes DBNull.Value as it does for plain inputs.
        /// </summary>
        public StoredProcedureCommandBuilder WithInputOutputParameter(
            string name,
            object value,
            SqlDbType sqlDbType,
            int? size = null,
            byte? precision = null,
            byte? scale = null)
        {
            // Stelle sicher, dass @ vorhanden ist
            var paramName = name.StartsWith("@") ? name : $"@{name}";

            _command.InputOutputParameters[paramName] = new StoredProcedureCommand.SqlParameterInfo
            {
                SqlDbType = sqlDbType,
                Size = size,
                Precision = precision,
                Scale = scale,
                Value = value ?? DBNull.Value
            };
            return this;
        }

        /// <summary>
        /// The value is stored without a range check. If this is never called, TimeoutSeconds stays
        /// null.
        /// </summary>
        public StoredProcedureCommandBuilder WithTimeout(int timeoutSeconds)
        {
            _command.TimeoutSeconds = timeoutSeconds;
            return this;
        }

        /// <summary>
        /// Returns the builder's own instance, so later With calls still change the returned
        /// command and a second Build gives the same object.
        /// </summary>
        public StoredProcedureCommand Build()
        {
            return _command;
        }
    }


}
