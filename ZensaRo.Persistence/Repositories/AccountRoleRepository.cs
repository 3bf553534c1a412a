/*
 * Implements IAccountRoleRepository entirely through GenericRepository for AccountRole over
 * AppDbContext, adding no members.
 */
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;

namespace ZensaRo.Persistence.Repositories;

public class AccountRoleRepository(AppDbContext dbContext) : GenericRepository<AccountRole>(dbContext), IAccountRoleRepository
{
}
