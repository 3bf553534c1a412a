/*
 * Wraps an Entity Framework Core transaction behind ITransaction, passing commit and rollback
 * through to it while tracking disposal itself. The transaction id is read once at construction.
 * After DisposeAsync, every commit or rollback throws ObjectDisposedException. It also keeps the
 * abort conditions an operation registers on it.
 */
using ZensaRo.Domain.Interfaces;
using Microsoft.EntityFrameworkCore.Storage;

namespace ZensaRo.Persistence.Common;

public class EfTransaction : ITransaction, IAsyncDisposable
{
    private readonly IDbContextTransaction _efTransaction;
    private bool _disposed;
    private readonly List<(Func<object, bool> Condition, string Message)> _abortConditions = new();

    public EfTransaction(IDbContextTransaction efTransaction)
    {
        // A null transaction is rejected here, so the later members can use the field freely.
        _efTransaction = efTransaction ?? throw new ArgumentNullException(nameof(efTransaction));
        TransactionId = _efTransaction.TransactionId.ToString();
    }

    public string TransactionId { get; }

    public bool IsActive => _efTransaction != null && !_disposed;

    public async Task CommitAsync(CancellationToken cancellationToken = default)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(EfTransaction));
        }
        
        await _efTransaction.CommitAsync(cancellationToken);
    }

    public async Task RollbackAsync(CancellationToken cancellationToken = default)
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(EfTransaction));
        }
        
        await _efTransaction.RollbackAsync(cancellationToken);
    }

    public async ValueTask DisposeAsync()
    {
        if (!_disposed)
        {
            await _efTransaction.DisposeAsync();
            // The flag is set only after disposal finishes, so a repeat call does nothing, and a
            // failed disposal leaves it false.
            _disposed = true;
        }
    }

    public void AddAbortCondition(Func<object, bool> condition, string message) => _abortConditions.Add((condition, message));

    public string? GetAbortMessage(object result) => _abortConditions.FirstOrDefault(c => c.Condition(result)).Message;

    internal IDbContextTransaction GetEfTransaction() => _efTransaction;
}
