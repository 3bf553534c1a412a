/*
 * Implements IAccountRepository entirely through GenericRepository for Account over AppDbContext,
 * adding no members.
 */
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;

namespace ZensaRo.Persistence.Repositories;

public class AccountRepository(AppDbContext dbContext) : GenericRepository<Account>(dbContext), IAccountRepository
{
   
}
