/*
 * A transaction handle with an id and an IsActive flag. It is finished through CommitAsync or
 * RollbackAsync and released asynchronously through IAsyncDisposable. Abort conditions registered
 * by an operation are tested on its result before the transaction is committed.
 */
namespace ZensaRo.Domain.Interfaces
{
    /// <summary>
    /// Transaction-Interface für Stored Procedure Repository
    /// </summary>
    public interface ITransaction : IAsyncDisposable
    {
        string TransactionId { get; }
        bool IsActive { get; }

        Task CommitAsync(CancellationToken cancellationToken = default);
        Task RollbackAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// When condition holds for the operation's result, the transaction is rolled back and
        /// the message is thrown instead of committing.
        /// </summary>
        void AddAbortCondition(Func<object, bool> condition, string message);
    }
}
