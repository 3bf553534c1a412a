/*
 * Adds no members of its own; every role operation is inherited from GenericRepository<Role>.
 */
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;

namespace ZensaRo.Persistence.Repositories;

public class RoleRepository : GenericRepository<Role>, IRoleRepository
{
    /// <summary>
    /// Hands the context to the base class, which runs every query.
    /// </summary>
    public RoleRepository(AppDbContext dbContext) : base(dbContext)
    {
    }
}
