/*
 * Provider-neutral isolation levels numbered 0 to 4. These numbers are not
 * System.Data.IsolationLevel values, so map each level by name rather than casting.
 */
namespace ZensaRo.Domain.Common
{
    /// <summary>
    /// Transaction-Isolierungslevel (provider-agnostisch)
    /// </summary>
    public enum TransactionIsolationLevel
    {
        ReadUncommitted = 0,
        ReadCommitted = 1,
        RepeatableRead = 2,
        Serializable = 3,
        Snapshot = 4
    }
}
