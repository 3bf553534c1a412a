/*
 * Adds synchronous write calls that return nothing to the read-only repository. SaveAsync and raw
 * SQL execution are the async members, and each returns an int.
 */
namespace ZensaRo.Domain.Interfaces
{
    public interface IGenericRepository<TEntity> : IGenericReadOnlyRepository<TEntity> where TEntity : class, IEntity
    {
        void Add(TEntity entity);
        void AddRange(IEnumerable<TEntity> entities);
        void Remove(TEntity entity);
        void RemoveRange(IEnumerable<TEntity> entities);
        void Update(TEntity entity);

        Task<int> SaveAsync(CancellationToken cancellationToken = default);
        /// <summary>
        /// These repeat the inherited signatures exactly, so one public method in an implementation
        /// satisfies both declarations.
        /// </summary>
        IEnumerable<TEntity> GetAll(IQueryable<TEntity> query);
        TEntity Get(IQueryable<TEntity> query);

        Task<int> ExecuteSqlRawAsync(string sql, params object[] parameters);
    }
}
