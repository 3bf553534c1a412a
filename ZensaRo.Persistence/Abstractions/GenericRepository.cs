/*
 * Base repository that hands one entity type's operations to a shared DbContext. Add, update and
 * remove only change the context's tracked state, and nothing is written until SaveAsync calls
 * SaveChangesAsync. ExecuteSqlRawAsync runs at once. Callers build the queries, and
 * BeginTransaction opens a transaction on the same context.
 */
using ZensaRo.Domain.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace ZensaRo.Persistence.Abstractions;

public abstract class GenericRepository<TEntity> : IGenericRepository<TEntity>
   where TEntity : class, IEntity
{
    protected readonly DbContext dbContext;

    public GenericRepository(DbContext dbContext)
    {
        this.dbContext = dbContext;
    }

    public virtual TEntity Get(IQueryable<TEntity> query)
    {
        // Returns null when the query is empty. Without an ordering on the query, which row comes
        // first is not fixed.
        return query.FirstOrDefault();
    }

    public virtual IEnumerable<TEntity> GetAll(IQueryable<TEntity> query)
    {
        // The query is not run here. It runs each time the result is enumerated.
        return query.AsEnumerable();
    }

    public virtual void Add(TEntity entity)
    {
        dbContext.Set<TEntity>().Add(entity);
    }

    public virtual void AddRange(IEnumerable<TEntity> entities)
    {
        dbContext.Set<TEntity>().AddRange(entities);
    }

    public virtual void Remove(TEntity entity)
    {
        dbContext.Set<TEntity>().Remove(entity);
    }

    public virtual void RemoveRange(IEnumerable<TEntity> entities)
    {
        dbContext.Set<TEntity>().RemoveRange(entities);
    }

    public virtual void Update(TEntity entity)
    {
        dbContext.Set<TEntity>().Update(entity);
    }

    public virtual async Task<int> ExecuteSqlRawAsync(string sql, params object[] parameters) => await dbContext.Database.ExecuteSqlRawAsync(sql, parameters);

    public virtual async Task<int> SaveAsync(CancellationToken cancellationToken = default)
    {
        return await dbContext.SaveChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Saves and raw SQL on this context run inside the transaction until it is committed or rolled
    /// back.
    /// </summary>
    public IDbContextTransaction BeginTransaction() => dbContext.Database.BeginTransaction();
}
