/*
 * Reads TEntity from a caller-built IQueryable: Get returns a single entity and GetAll returns an
 * enumerable.
 */
namespace ZensaRo.Domain.Interfaces
{
    public interface IGenericReadOnlyRepository<TEntity> : IRepository where TEntity : class, IEntity
    {
        TEntity Get(IQueryable<TEntity> specification);

        IEnumerable<TEntity> GetAll(IQueryable<TEntity> specification);
    }
}
