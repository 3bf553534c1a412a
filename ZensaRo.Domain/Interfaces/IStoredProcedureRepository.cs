/*
 * Runs stored procedures described either by a StoredProcedureCommand from CreateCommand's builder
 * or by a procedure name plus a parameters object. Rows, a scalar or an affected-row count come
 * back wrapped in StoredProcedureResult<T>, and procedures with several result sets return tuples
 * of typed lists or a DataSet. The repository also holds one current transaction:
 * BeginTransactionAsync opens it, and CommitTransactionAsync and RollbackTransactionAsync take no
 * transaction argument, so they act on that current one. HasActiveTransaction and
 * CurrentTransaction report its state.
 */
using ZensaRo.Domain.Common;

namespace ZensaRo.Domain.Interfaces
{
    /// <summary>
    /// Call BeginTransactionAsync before CommitTransactionAsync or RollbackTransactionAsync, and
    /// check HasActiveTransaction when unsure. ExecuteInTransactionAsync passes the ITransaction to
    /// its operation and yields the operation's TResult type. Both it and BeginTransactionAsync
    /// default to ReadCommitted.
    /// </summary>
    public interface IStoredProcedureRepository : IRepository
    {
        /// <summary>
        /// Takes the same procedure name and parameters object as
        /// ExecuteQueryAsync&lt;T&gt;(string, object), except that parameters has no default and
        /// must always be passed, even as null.
        /// </summary>
        Task<StoredProcedureResult<T>> ExecuteQueryDynamicAsync<T>(string procedureName, object parameters);
        /// <summary>
        /// Führt eine Stored Procedure aus, die Daten zurückgibt
        /// </summary>
        /// <typeparam name="T">Der Rückgabetyp</typeparam>
        /// <param name="command">Stored Procedure Command</param>
        /// <returns>Stored Procedure Ergebnis</returns>
        Task<StoredProcedureResult<T>> ExecuteQueryAsync<T>(StoredProcedureCommand command);

        /// <summary>
        /// Führt eine Stored Procedure aus, die einen Skalarwert zurückgibt
        /// </summary>
        /// <typeparam name="T">Der Rückgabetyp</typeparam>
        /// <param name="command">Stored Procedure Command</param>
        /// <returns>Skalarwert</returns>
        Task<StoredProcedureResult<T>> ExecuteScalarAsync<T>(StoredProcedureCommand command);

        /// <summary>
        /// Führt eine Stored Procedure aus, die keine Daten zurückgibt (INSERT, UPDATE, DELETE)
        /// </summary>
        /// <param name="command">Stored Procedure Command</param>
        /// <returns>Anzahl der betroffenen Zeilen</returns>
        Task<StoredProcedureResult<object>> ExecuteNonQueryAsync(StoredProcedureCommand command);

        /// <summary>
        /// Erstellt einen neuen StoredProcedureCommandBuilder
        /// </summary>
        /// <param name="procedureName">Name der Stored Procedure</param>
        /// <returns>Builder</returns>
        StoredProcedureCommandBuilder CreateCommand(string procedureName);

        /// <summary>
        /// Führt eine Stored Procedure mit einfachen Parametern aus
        /// </summary>
        /// <typeparam name="T">Der Rückgabetyp</typeparam>
        /// <param name="procedureName">Name der Stored Procedure</param>
        /// <param name="parameters">Parameter als Anonymous Object</param>
        /// <returns>Stored Procedure Ergebnis</returns>
        Task<StoredProcedureResult<T>> ExecuteQueryAsync<T>(string procedureName, object parameters = null);

        /// <summary>
        /// Führt eine Stored Procedure aus, die einen Skalarwert zurückgibt
        /// </summary>
        /// <typeparam name="T">Der Rückgabetyp</typeparam>
        /// <param name="procedureName">Name der Stored Procedure</param>
        /// <param name="parameters">Parameter als Anonymous Object</param>
        /// <returns>Skalarwert</returns>
        Task<StoredProcedureResult<T>> ExecuteScalarAsync<T>(string procedureName, object parameters = null);

        /// <summary>
        /// Führt eine Stored Procedure aus, die keine Daten zurückgibt
        /// </summary>
        /// <param name="procedureName">Name der Stored Procedure</param>
        /// <param name="parameters">Parameter als Anonymous Object</param>
        /// <returns>Anzahl der betroffenen Zeilen</returns>
        Task<StoredProcedureResult<object>> ExecuteNonQueryAsync(string procedureName, object parameters = null);

        /// <summary>
        /// Startet eine Transaktion
        /// </summary>
        /// <param name="isolationLevel">Transaction-Isolierungslevel (provider-agnostisch)</param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>Transaction-Objekt</returns>
        Task<ITransaction> BeginTransactionAsync(TransactionIsolationLevel isolationLevel = TransactionIsolationLevel.ReadCommitted, CancellationToken cancellationToken = default);

        /// <summary>
        /// Committet eine Transaktion
        /// </summary>
        /// <param name="cancellationToken">Cancellation Token</param>
        Task CommitTransactionAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Rollback einer Transaktion
        /// </summary>
        /// <param name="cancellationToken">Cancellation Token</param>
        Task RollbackTransactionAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Führt eine Stored Procedure in einer Transaktion aus
        /// </summary>
        /// <typeparam name="TResult">Der Rückgabetyp</typeparam>
        /// <param name="operation">Die auszuführende Operation</param>
        /// <param name="isolationLevel">Transaction-Isolierungslevel (provider-agnostisch)</param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>Ergebnis der Operation</returns>
        Task<TResult> ExecuteInTransactionAsync<TResult>(Func<ITransaction, Task<TResult>> operation, TransactionIsolationLevel isolationLevel = TransactionIsolationLevel.ReadCommitted, CancellationToken cancellationToken = default);

        /// <summary>
        /// Prüft ob eine Transaktion aktiv ist
        /// </summary>
        bool HasActiveTransaction { get; }

        /// <summary>
        /// Gibt die aktuelle Transaktion zurück
        /// </summary>
        ITransaction CurrentTransaction { get; }

        /// <summary>
        /// Speichert Änderungen (für Kompatibilität mit Handlers)
        /// </summary>
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Führt mehrere Queries aus und gibt die Ergebnisse zurück
        /// </summary>
        Task<(List<T1>, List<T2>, List<T3>)> ExecuteQueryMultipleAsync<T1, T2, T3>(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
            where T1 : class, new()
            where T2 : class, new()
            where T3 : class, new();

        /// <summary>
        /// The class, new() constraints require each row type to be a reference type with a public
        /// parameterless constructor. The tuple holds one list per type argument, in the order T1,
        /// T2.
        /// </summary>
        Task<(List<T1>, List<T2>)> ExecuteQueryMultipleAsync<T1, T2>(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
            where T1 : class, new()
            where T2 : class, new();

        /// <summary>
        /// Four-set form with the same constraints, with the lists ordered T1 to T4.
        /// </summary>
        Task<(List<T1>, List<T2>, List<T3>, List<T4>)> ExecuteQueryMultipleAsync<T1, T2, T3, T4>(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
           where T1 : class, new()
           where T2 : class, new()
           where T3 : class, new()
           where T4 : class, new();

        /// <summary>
        /// After seven lists, the eighth tuple element is itself a pair, so the T8 list is
        /// result.Item8.Item1 and the T9 list is result.Item8.Item2. Deconstruct it as var (a, b,
        /// c, d, e, f, g, (h, i)) = await ....
        /// </summary>
        Task<(List<T1>, List<T2>, List<T3>, List<T4>, List<T5>, List<T6>, List<T7>, (List<T8>, List<T9>))> ExecuteQueryMultipleAsync<T1, T2, T3, T4, T5, T6, T7, T8, T9>(string procedureName, object parameters = null, CancellationToken cancellationToken = default)
            where T1 : class, new()
            where T2 : class, new()
            where T3 : class, new()
            where T4 : class, new()
            where T5 : class, new()
            where T6 : class, new()
            where T7 : class, new()
            where T8 : class, new()
            where T9 : class, new();

        /// <summary>
        /// Returns an untyped DataSet for result shapes that have no row classes. Its tables are
        /// read through DataSet.Tables by index or name, and their rows are DataRow objects.
        /// </summary>
        Task<System.Data.DataSet> ExecuteDataSetAsync(string procedureName, object parameters = null, CancellationToken cancellationToken = default);
    }
}
