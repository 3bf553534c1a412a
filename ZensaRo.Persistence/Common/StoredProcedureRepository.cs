/*
 * Runs stored procedures on the company database of the request, over the same connection (and
 * open transaction) as AppDbContext. Parameters become SqlParameters: plain values, ParamSpec
 * entries, ready SqlParameters, output and input-output parameters, whose values are read back
 * into OutputValues. Rows map onto T by column name, onto the first column for simple types, or
 * onto a dictionary per row. Single-result calls report database errors through IsSuccess and
 * ErrorMessage; the multi-result and DataSet calls let them propagate. ExecuteInTransactionAsync
 * runs its operation inside the context's execution strategy, which EnableRetryOnFailure demands
 * for user transactions.
 */
using System.Collections.Concurrent;
using System.Data;
using System.Globalization;
using System.Reflection;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Persistence.Common;

/// <summary>
/// Calls that take a procedure name and parameters go through Command to build a
/// StoredProcedureCommand. From there they go either through RunAsync, which catches failures into
/// the result, or straight into ReadSetsAsync or ExecuteDataSetAsync. Every path reaches the
/// database through WithCommandAsync, which opens the context's connection, attaches the context's
/// current transaction and turns the command's parameters into SqlParameters. RowMapper and
/// ConvertTo turn rows into objects, using a static property cache shared by every instance. Only
/// one transaction can be active per repository, held in _currentTransaction; commit and rollback
/// dispose and clear it in a finally, even when they throw.
/// </summary>
public class StoredProcedureRepository : IStoredProcedureRepository
{
    private readonly AppDbContext _context;
    private EfTransaction? _currentTransaction;

    /// <summary>
    /// Static, so every repository instance and thread shares it. It is keyed by the mapped type
    /// and holds that type's writable, non-indexed public instance properties by name, ignoring
    /// case.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, Dictionary<string, PropertyInfo>> PropertyCache = new();

    public StoredProcedureRepository(AppDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// A held transaction that reports IsActive false counts as none, so commit and rollback refuse
    /// it and BeginTransactionAsync may start another.
    /// </summary>
    public bool HasActiveTransaction => _currentTransaction?.IsActive == true;

    public ITransaction CurrentTransaction => HasActiveTransaction ? _currentTransaction! : null;

    public StoredProcedureCommandBuilder CreateCommand(string procedureName) => new(procedureName);

    /// <summary>
    /// Takes an anonymous object, a dictionary (values may be ParamSpec or SqlParameter), ParamSpec
    /// entries or SqlParameters; names get a leading @.
    /// </summary>
    private StoredProcedureCommand Command(string procedureName, object parameters)
    {
        var builder = CreateCommand(procedureName);
        switch (parameters)
        {
            case IEnumerable<SqlParameter> sqlParameters:
                foreach (var p in sqlParameters) builder.WithParameter(p.ParameterName, p);
                break;
            // This needs its own case because IDictionary is invariant: a Dictionary<string,
            // ParamSpec> would not match the IDictionary<string, object> case below and would fall
            // through to the default.
            case IDictionary<string, ParamSpec> specs:
                foreach (var (name, spec) in specs) builder.WithParameter(name, spec);
                break;
            case IDictionary<string, object> dictionary:
                builder.WithParameters(new Dictionary<string, object>(dictionary));
                break;
            default:
                builder.WithParameters(parameters);
                break;
        }
        return builder.Build();
    }

    public Task<StoredProcedureResult<T>> ExecuteQueryDynamicAsync<T>(string procedureName, object parameters)
        => ExecuteQueryAsync<T>(Command(procedureName, parameters));

    public Task<StoredProcedureResult<T>> ExecuteQueryAsync<T>(string procedureName, object parameters = null)
        => ExecuteQueryAsync<T>(Command(procedureName, parameters));

    public Task<StoredProcedureResult<T>> ExecuteScalarAsync<T>(string procedureName, object parameters = null)
        => ExecuteScalarAsync<T>(Command(procedureName, parameters));

    public Task<StoredProcedureResult<object>> ExecuteNonQueryAsync(string procedureName, object parameters = null)
        => ExecuteNonQueryAsync(Command(procedureName, parameters));

    public Task<StoredProcedureResult<T>> ExecuteQueryAsync<T>(StoredProcedureCommand command)
        => RunAsync<T>(command, async (cmd, result) =>
        {
            var rows = new List<T>();
            await using (var reader = await cmd.ExecuteReaderAsync())
            {
                // The mapper is built once from the reader's column names, so names are matched
                // once per call rather than once per row.
                var map = RowMapper<T>(reader);
                while (await reader.ReadAsync())
                    rows.Add(map(reader));
                // The reader is closed before RecordsAffected is read because SqlDataReader sets
                // that value only on close. Output parameter values, which RunAsync copies next,
                // are also filled in only then.
                await reader.CloseAsync();
                result.RowsAffected = reader.RecordsAffected;
            }
            result.Data = rows;
        });

    public Task<StoredProcedureResult<T>> ExecuteScalarAsync<T>(StoredProcedureCommand command)
        => RunAsync<T>(command, async (cmd, result) =>
        {
            // ExecuteScalar gives null when there is no row and DBNull when the first cell is
            // NULL, and both leave Data empty. Any other value becomes one element through
            // ConvertTo; for example, a long 5 read as int gives [5].
            var value = await cmd.ExecuteScalarAsync();
            result.Data = value is null or DBNull ? new List<T>() : new List<T> { (T)ConvertTo(value, typeof(T))! };
        });

    public Task<StoredProcedureResult<object>> ExecuteNonQueryAsync(StoredProcedureCommand command)
        => RunAsync<object>(command, async (cmd, result) => result.RowsAffected = await cmd.ExecuteNonQueryAsync());

    public async Task<(List<T1>, List<T2>)> ExecuteQueryMultipleAsync<T1, T2>(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
        where T1 : class, new() where T2 : class, new()
    {
        // ReadSet<Tn> at position n returns a List<Tn>, so each cast matches its set. There is no
        // catch here, so database errors reach the caller.
        var sets = await ReadSetsAsync(Command(procedureName, parameters), cancellationToken, ReadSet<T1>, ReadSet<T2>);
        return ((List<T1>)sets[0], (List<T2>)sets[1]);
    }

    public async Task<(List<T1>, List<T2>, List<T3>)> ExecuteQueryMultipleAsync<T1, T2, T3>(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
        where T1 : class, new() where T2 : class, new() where T3 : class, new()
    {
        var sets = await ReadSetsAsync(Command(procedureName, parameters), cancellationToken, ReadSet<T1>, ReadSet<T2>, ReadSet<T3>);
        return ((List<T1>)sets[0], (List<T2>)sets[1], (List<T3>)sets[2]);
    }

    public async Task<(List<T1>, List<T2>, List<T3>, List<T4>)> ExecuteQueryMultipleAsync<T1, T2, T3, T4>(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
        where T1 : class, new() where T2 : class, new() where T3 : class, new() where T4 : class, new()
    {
        var sets = await ReadSetsAsync(Command(procedureName, parameters), cancellationToken, ReadSet<T1>, ReadSet<T2>, ReadSet<T3>, ReadSet<T4>);
        return ((List<T1>)sets[0], (List<T2>)sets[1], (List<T3>)sets[2], (List<T4>)sets[3]);
    }

    public async Task<(List<T1>, List<T2>, List<T3>, List<T4>, List<T5>, List<T6>, List<T7>, (List<T8>, List<T9>))> ExecuteQueryMultipleAsync<T1, T2, T3, T4, T5, T6, T7, T8, T9>(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
        where T1 : class, new() where T2 : class, new() where T3 : class, new() where T4 : class, new() where T5 : class, new()
        where T6 : class, new() where T7 : class, new() where T8 : class, new() where T9 : class, new()
    {
        var s = await ReadSetsAsync(Command(procedureName, parameters), cancellationToken, ReadSet<T1>, ReadSet<T2>, ReadSet<T3>,
            ReadSet<T4>, ReadSet<T5>, ReadSet<T6>, ReadSet<T7>, ReadSet<T8>, ReadSet<T9>);
        // The last two lists form a nested tuple in the eighth position, read as Item8.Item1 and
        // Item8.Item2.
        return ((List<T1>)s[0], (List<T2>)s[1], (List<T3>)s[2], (List<T4>)s[3], (List<T5>)s[4], (List<T6>)s[5], (List<T7>)s[6],
            ((List<T8>)s[7], (List<T9>)s[8]));
    }

    public async Task<DataSet> ExecuteDataSetAsync(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
    {
        var dataSet = new DataSet();
        // The adapter names the result sets Table, Table1, Table2...
        await WithCommandAsync(Command(procedureName, parameters), cancellationToken, cmd =>
        {
            using var adapter = new SqlDataAdapter(cmd);
            // Fill runs synchronously, so the token only reaches OpenConnectionAsync. Because the
            // connection is already open, Fill leaves it open for WithCommandAsync to close.
            adapter.Fill(dataSet);
            return Task.CompletedTask;
        });
        return dataSet;
    }

    public async Task<ITransaction> BeginTransactionAsync(TransactionIsolationLevel isolationLevel = TransactionIsolationLevel.ReadCommitted, CancellationToken cancellationToken = default)
    {
        if (HasActiveTransaction)
            throw new InvalidOperationException("A transaction is already active.");
        // The level is mapped by member name, for example ReadCommitted to
        // IsolationLevel.ReadCommitted. A name with no System.Data counterpart throws
        // ArgumentException.
        var level = Enum.Parse<IsolationLevel>(isolationLevel.ToString());
        _currentTransaction = new EfTransaction(await _context.Database.BeginTransactionAsync(level, cancellationToken));
        return _currentTransaction;
    }

    public async Task CommitTransactionAsync(CancellationToken cancellationToken = default)
    {
        if (!HasActiveTransaction)
            throw new InvalidOperationException("No active transaction to commit.");
        // The finally clears the transaction even when the commit throws, so the repository can
        // begin a new one afterwards.
        try { await _currentTransaction!.CommitAsync(cancellationToken); }
        finally { await EndTransactionAsync(); }
    }

    public async Task RollbackTransactionAsync(CancellationToken cancellationToken = default)
    {
        if (!HasActiveTransaction)
            throw new InvalidOperationException("No active transaction to roll back.");
        try { await _currentTransaction!.RollbackAsync(cancellationToken); }
        finally { await EndTransactionAsync(); }
    }

    private async Task EndTransactionAsync()
    {
        await _currentTransaction!.DisposeAsync();
        _currentTransaction = null;
    }

    /// <summary>
    /// The execution strategy may run the whole lambda again after a transient failure. When it
    /// does, operation runs more than once, each time in a fresh transaction, so operation must
    /// tolerate being repeated.
    /// </summary>
    public Task<TResult> ExecuteInTransactionAsync<TResult>(Func<ITransaction, Task<TResult>> operation, TransactionIsolationLevel isolationLevel = TransactionIsolationLevel.ReadCommitted, CancellationToken cancellationToken = default)
        => _context.Database.CreateExecutionStrategy().ExecuteAsync(async ct =>
        {
            var transaction = (EfTransaction)await BeginTransactionAsync(isolationLevel, ct);
            try
            {
                var result = await operation(transaction);
                // A non-null message from GetAbortMessage is turned into an exception, so the
                // catch below rolls the work back instead of committing it.
                var abort = transaction.GetAbortMessage(result);
                if (abort != null)
                    throw new InvalidOperationException(abort);
                await CommitTransactionAsync(ct);
                return result;
            }
            catch
            {
                // The check is needed because a failed commit has already cleared the transaction
                // in its finally. CancellationToken.None lets the rollback run even when the
                // caller's token is cancelled.
                if (HasActiveTransaction)
                    await RollbackTransactionAsync(CancellationToken.None);
                throw;
            }
        }, cancellationToken);

    public Task<int> SaveChangesAsync(CancellationToken cancellationToken = default) => _context.SaveChangesAsync(cancellationToken);

    /// <summary>
    /// Runs one command and fills the result; a failure of the database call is reported as
    /// IsSuccess false with its message.
    /// </summary>
    private async Task<StoredProcedureResult<T>> RunAsync<T>(StoredProcedureCommand command, Func<SqlCommand, StoredProcedureResult<T>, Task> run)
    {
        var result = new StoredProcedureResult<T>();
        try
        {
            await WithCommandAsync(command, CancellationToken.None, async cmd =>
            {
                await run(cmd, result);
                // This runs after the whole run delegate, so a query's reader is already closed
                // and output values are filled. Every non-input parameter is copied under its own
                // name, including return values.
                foreach (SqlParameter p in cmd.Parameters)
                    if (p.Direction != ParameterDirection.Input)
                        result.OutputValues[p.ParameterName] = p.Value;
            });
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // The filter lets cancellation propagate. Every other exception, including a failed
            // conversion while mapping rows, becomes IsSuccess false with only its message kept.
            result.IsSuccess = false;
            result.ErrorMessage = ex.Message;
        }
        return result;
    }

    /// <summary>
    /// Builds the SqlCommand on the context's connection, opening it when needed and closing it
    /// afterwards unless a transaction keeps it open.
    /// </summary>
    private async Task WithCommandAsync(StoredProcedureCommand command, CancellationToken cancellationToken, Func<SqlCommand, Task> run)
    {
        await _context.Database.OpenConnectionAsync(cancellationToken);
        try
        {
            // The cast holds only when the context uses the SQL Server provider.
            await using var cmd = (SqlCommand)_context.Database.GetDbConnection().CreateCommand();
            cmd.CommandText = command.ProcedureName;
            cmd.CommandType = command.CommandType;
            // The command's timeout wins, then the context's, then 30 seconds. For example,
            // TimeoutSeconds null with a context timeout of 60 gives 60; an explicit 0 is kept,
            // which SqlCommand treats as no limit.
            cmd.CommandTimeout = command.TimeoutSeconds ?? _context.Database.GetCommandTimeout() ?? 30;
            // SqlClient throws when a command runs on a connection that has an open local
            // transaction but the command's Transaction is not set.
            cmd.Transaction = (SqlTransaction?)_context.Database.CurrentTransaction?.GetDbTransaction();
            cmd.Parameters.AddRange(ToSqlParameters(command));
            await run(cmd);
        }
        finally
        {
            await _context.Database.CloseConnectionAsync();
        }
    }

    public static SqlParameter[] ToSqlParameters(StoredProcedureCommand command)
    {
        var list = new List<SqlParameter>();
        foreach (var (name, value) in command.InputParameters)
        {
            // A ParamSpec is converted through the dictionary extension, and its single result is
            // taken. A ready SqlParameter is renamed to the key and added itself, so the caller's
            // object changes. Any other value is wrapped, with null sent as DBNull because a
            // parameter whose Value is null is not sent at all.
            list.Add(value switch
            {
                ParamSpec spec => new Dictionary<string, ParamSpec> { [name] = spec }.ToSqlParameters()[0],
                SqlParameter sp => Renamed(sp, name),
                _ => new SqlParameter(name, value ?? DBNull.Value)
            });
        }
        foreach (var (name, info) in command.OutputParameters)
            list.Add(Typed(name, info, ParameterDirection.Output, DBNull.Value));
        foreach (var (name, info) in command.InputOutputParameters)
            list.Add(Typed(name, info, ParameterDirection.InputOutput, info.Value ?? DBNull.Value));
        return list.ToArray();
    }

    private static SqlParameter Renamed(SqlParameter p, string name)
    {
        p.ParameterName = name;
        return p;
    }

    private static SqlParameter Typed(string name, StoredProcedureCommand.SqlParameterInfo info, ParameterDirection direction, object value)
    {
        var p = new SqlParameter(name, info.SqlDbType) { Direction = direction, Value = value };
        // Variable-length output parameters need a size; unset ones get the maximum.
        if (info.Size.HasValue) p.Size = info.Size.Value;
        else if (info.SqlDbType is SqlDbType.NVarChar or SqlDbType.VarChar or SqlDbType.VarBinary) p.Size = -1;
        if (info.Precision.HasValue) p.Precision = info.Precision.Value;
        if (info.Scale.HasValue) p.Scale = info.Scale.Value;
        return p;
    }

    private async Task<List<object>> ReadSetsAsync(StoredProcedureCommand command, CancellationToken cancellationToken, params Func<SqlDataReader, CancellationToken, Task<object>>[] readers)
    {
        var sets = new List<object>();
        await WithCommandAsync(command, cancellationToken, async cmd =>
        {
            await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
            // The reader starts on the first result set, so NextResultAsync is called only from
            // the second reader on. Result sets beyond readers.Length are never read.
            for (var i = 0; i < readers.Length; i++)
            {
                // A procedure that returns fewer sets leaves the remaining lists empty.
                if (i > 0 && !await reader.NextResultAsync(cancellationToken))
                {
                    // Each remaining reader gets null, which ReadSet answers with an empty list.
                    // For example, with three types and one returned set, NextResultAsync fails at
                    // i = 1 and lists 1 and 2 stay empty.
                    for (; i < readers.Length; i++)
                        sets.Add(await readers[i](null!, cancellationToken));
                    break;
                }
                sets.Add(await readers[i](reader, cancellationToken));
            }
        });
        return sets;
    }

    private static async Task<object> ReadSet<T>(SqlDataReader reader, CancellationToken cancellationToken)
    {
        var list = new List<T>();
        if (reader == null)
            return list;
        var map = RowMapper<T>(reader);
        while (await reader.ReadAsync(cancellationToken))
            list.Add(map(reader));
        return list;
    }

    /// <summary>
    /// Simple types take the first column; dictionaries take every column; classes take the
    /// columns whose names match their writable properties, ignoring case.
    /// </summary>
    internal static Func<IDataRecord, T> RowMapper<T>(IDataRecord record)
    {
        var type = typeof(T);
        // A row with no columns or a NULL first cell gives default(T): 0 for int, and null for
        // string or int?.
        if (IsSimple(type))
            return r => r.FieldCount == 0 || r.IsDBNull(0) ? default! : (T)ConvertTo(r.GetValue(0), type)!;
        if (typeof(IDictionary<string, object>).IsAssignableFrom(type))
            return r =>
            {
                var row = (IDictionary<string, object>)Activator.CreateInstance(type)!;
                for (var i = 0; i < r.FieldCount; i++)
                    row[r.GetName(i)] = r.IsDBNull(i) ? null! : r.GetValue(i);
                return (T)row;
            };
        // Properties whose names differ only in case collapse into one entry, and the first one
        // reflection returns is kept.
        var props = PropertyCache.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0)
            .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase));
        // Each column index is paired once per reader with the property of the same name. Columns
        // without a property are dropped, and properties without a column keep their constructor
        // values.
        var columns = Enumerable.Range(0, record.FieldCount)
            .Select(i => (Index: i, Property: props.GetValueOrDefault(record.GetName(i))))
            .Where(c => c.Property != null)
            .ToList();
        return r =>
        {
            // T needs a parameterless constructor. ExecuteQueryAsync<T> does not require one, so a
            // type without it fails at the first row, and RunAsync reports that as a failure.
            var item = Activator.CreateInstance<T>();
            foreach (var (index, property) in columns)
                if (!r.IsDBNull(index))
                    property!.SetValue(item, ConvertTo(r.GetValue(index), property.PropertyType));
            return item;
        };
    }

    private static bool IsSimple(Type type)
    {
        // Nullable types are unwrapped first, so int? counts as simple. object and byte[] count
        // too, so RowMapper<object> returns the first column's raw value.
        var t = Nullable.GetUnderlyingType(type) ?? type;
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
            || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(object) || t == typeof(byte[]);
    }

    internal static object? ConvertTo(object value, Type type)
    {
        var t = Nullable.GetUnderlyingType(type) ?? type;
        if (t.IsInstanceOfType(value)) return value;
        // Strings are parsed as names, ignoring case. Numbers go through Enum.ToObject, which also
        // accepts values that have no named member.
        if (t.IsEnum) return value is string s ? Enum.Parse(t, s, true) : Enum.ToObject(t, value);
        if (t == typeof(Guid)) return Guid.Parse(value.ToString()!);
        // A DateTime gives its time of day; for example, 08:30 on any date gives 08:30. Text is
        // parsed with the invariant culture.
        if (t == typeof(TimeSpan)) return value is DateTime dt ? dt.TimeOfDay : TimeSpan.Parse(value.ToString()!, CultureInfo.InvariantCulture);
        // The offset follows the value's Kind: UTC gives +00:00, while Local or Unspecified gives
        // the machine's local offset.
        if (t == typeof(DateTimeOffset) && value is DateTime d) return new DateTimeOffset(d);
        if (t == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
        // Everything else goes to Convert.ChangeType, for example a long 5 to int. Out-of-range
        // values throw OverflowException (300 to byte, for example), and types with no conversion
        // throw InvalidCastException.
        return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
    }
}
