/*
 * A transaction handle with an id and an IsActive flag. It is finished through CommitAsync or
 * RollbackAsync and released asynchronously through IAsyncDisposable.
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
    }
}
